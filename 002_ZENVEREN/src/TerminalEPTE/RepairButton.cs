/*
 * WPF toggle button that sets the shared GlobalEP.IsRepair flag. A left click flips Selected. The
 * setter writes the flag and paints the background white when selected or transparent when not.
 * When GlobalEP raises DeselectRepairBtn, the handler moves to the control's dispatcher thread if
 * needed, clears the selection and raises RepairIsDeselected. ClickButton is a plain label inside
 * a white frame and has no click logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using ZENVEREN.Classes.Manager;

namespace ZENVEREN.TerminalEPTE
{
    /// <summary>
    /// Tlačidlo Oprava: kým je zvolené, ďalšie snímanie opraví posledný záznam karty
    /// (GlobalEP.IsRepair). Po oprave ho GlobalEP zruší udalosťou DeselectRepairBtn.
    /// </summary>
    public class RepairButton : UserControl
    {
        public delegate void RepairIsDeselectedHandler();

        /// <summary>
        /// Tlačidlo bolo zrušené po vykonaní opravy.
        /// </summary>
        public event RepairIsDeselectedHandler RepairIsDeselected;

        private readonly Border border = new Border() { BorderBrush = Brushes.White, BorderThickness = new Thickness(2), Background = Brushes.Transparent };
        private bool selected;

        public RepairButton()
        {
            border.Child = new Viewbox() { Child = new Label() { Content = "Oprava", Foreground = Brushes.White } };
            Content = border;
            MouseLeftButtonUp += (s, e) => Selected = !Selected;
            // This is a static event, so every RepairButton that has been created responds to each
            // deselect.
            GlobalEP.DeselectRepairBtn += GlobalEP_DeselectRepairBtn;
        }

        /// <summary>
        /// Zvolená oprava.
        /// </summary>
        public bool Selected
        {
            get { return selected; }
            set
            {
                selected = value;
                // Every assignment overwrites the shared flag, including the one made by the
                // deselect handler.
                GlobalEP.IsRepair = value;
                border.Background = value ? Brushes.White : Brushes.Transparent;
            }
        }

        private void GlobalEP_DeselectRepairBtn()
        {
            if (!Dispatcher.CheckAccess())
            {
                // When called off the UI thread, Invoke runs this same method on the UI thread and
                // waits for it to finish. The return stops the rest of the method from running a
                // second time.
                Dispatcher.Invoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(GlobalEP_DeselectRepairBtn));
                return;
            }
            Selected = false;
            if (RepairIsDeselected != null)
                RepairIsDeselected();
        }
    }

    /// <summary>
    /// Tlačidlo s nápisom (btnLbl), napr. Prihlásiť v okne hesla.
    /// </summary>
    public class ClickButton : UserControl
    {
        /// <summary>
        /// Public, so the owner can set the label's text.
        /// </summary>
        public readonly Label btnLbl = new Label() { Foreground = Brushes.White, HorizontalContentAlignment = HorizontalAlignment.Center };

        public ClickButton()
        {
            Content = new Border() { BorderBrush = Brushes.White, BorderThickness = new Thickness(2), Background = Brushes.Transparent, Child = new Viewbox() { Child = btnLbl } };
        }
    }
}
