using System;
using System.ComponentModel;

using ZENVEREN.ConfigEPTE;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows;
using ZENVEREN.Classes.Midelin;

namespace ZENVEREN.TerminalEPTE
{
    /// <summary>
    /// Esta classe representa um botão do ToolBar 
    /// </summary>
    public partial class ToolbarButton : UserControl, INotifyPropertyChanged
    {
        #region Fields (3) 

        /// <summary>
        /// Holds the name shown on the label; MyName reads and writes this object, so replacing it
        /// through BtnToolBar changes the shown name.
        /// </summary>
        private ZENVEREN.ConfigEPTE.ToolBarButton btnToolBar = new ConfigEPTE.ToolBarButton();
        private bool selected;
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Fields 

        #region Constructors (1) 

        public ToolbarButton()
        {
            InitializeComponent();
            // The label refreshes only when PropertyChanged is raised for "MyName", which only the
            // BtnToolBar setter does.
            Label.SetBinding(ContentControl.ContentProperty, new Binding("MyName") { Source = this });
        }

        #endregion Constructors 

        #region Properties (4) 

        /// <summary>
        /// Estado do botão, seleccionado (Mostrar fundo branco) ou não seleccionado 
        /// </summary>
        public bool Selected
        {
            get { return selected; }
            set
            {
                // BackRectangle starts Hidden in the XAML, which matches the initial false, so
                // visibility only needs updating on a real change.
                if (selected != value)
                {
                    selected = value;
                    BackRectangle.Visibility = value ? Visibility.Visible : Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Especifica normalmente a funcaõ que está associada ao botão. 
        /// </summary>
        public FunctionButton LastPressedButton { get; set; }

        /// <summary>
        /// Nome do botão (o mesmo apresentado no sitio onde o botão está colocado). 
        /// </summary>
        public String MyName
        {
            get
            {
                return btnToolBar.Name;
            }
            set
            {
                btnToolBar.Name = value;
            }
        }

        public ConfigEPTE.ToolBarButton BtnToolBar
        {
            get { return btnToolBar; }
            set
            {
                // The shown name comes from the new object, so the "MyName" notification must
                // follow the assignment.
                btnToolBar = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("MyName")); 
            }
        }


        #endregion Properties 

    }
}
