/*
 * Extends the WinForms property grid with mouse-up events from its inner grid area and a
 * per-property context menu on right click. A timer's first tick takes the child control at client
 * point (40, 40) and installs an application-wide message filter on that control's handle. The
 * filter turns left and right button-up messages into GridView_MouseUp calls, which raise MouseUp
 * and, for a right click with a selected item, MouseRightClick; the grid's own handler then shows
 * the ContextMenu of a DefaultPropertyDescriptor. Dispose removes the filter.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Tools.ComponentModel.Design;
using System.Diagnostics;

namespace Tools.Windows.Forms
{
	public class PropertyGrid: System.Windows.Forms.PropertyGrid
	{
		class PropertyGridMessageFilter:IMessageFilter
		{
			public Control Control;
			public MouseEventHandler MouseUp;
			public PropertyGridMessageFilter(Control c, MouseEventHandler meh)
			{
				Control = c;
				MouseUp = meh;
			}
			public bool PreFilterMessage(ref Message m)
			{
				bool isIn = false;
				try
				{
					// Only messages sent to exactly that control's handle count; errors reading
					// the handle are traced and the message is ignored.
					isIn = Control != null && !Control.IsDisposed && m.HWnd == Control.Handle && MouseUp != null;
				}
				catch (Exception ex)
				{
					TraceS.Trace.TraceData(TraceEventType.Error, 0, ex);
					InnerProgressForm2.TraceS.TraceData(TraceEventType.Error, 0, ex);
				}
				if (isIn)
				{
					MouseButtons buttons = MouseButtons.None;
					switch ((Msgs)m.Msg)
					{
						case Msgs.WM_LBUTTONUP: buttons = MouseButtons.Left; break;
						case Msgs.WM_RBUTTONUP: buttons = MouseButtons.Right; break;
						default: break;
					}
					if (buttons != MouseButtons.None)
					{
						// LParam carries the client x in its low 16 bits and y above them:
						// 0x00320014 gives x 20, y 50.
						MouseEventArgs arg = new MouseEventArgs(buttons, 1, m.LParam.ToInt32() & 0xFFFF, m.LParam.ToInt32() >> 16, 0);
						MouseUp(Control, arg);
					}
				}
				// Returning false lets every message, clicks included, continue to its control.
				return false;
			}
		}

		private Timer t;
		private PropertyGridMessageFilter filter;
		public PropertyGrid()
		{
			PropertySortChanged+=new EventHandler(PropertyGrid_PropertySortChanged);
			SelectedObjectsChanged+=new EventHandler(PropertyGrid_SelectedObjectsChanged);
			t = new Timer();
			t.Interval = 100;
			Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			base.PropertySort=PropertySort.Categorized;
			lastPropertySort=PropertySort;
			Enter+=new EventHandler(PropertyGrid_Enter);
			t.Tick += new EventHandler(t_Tick);
			t.Start();
			this.MouseRightClick+=new MouseRightClickHandler(PropertyGrid_MouseRightClick);
		}

		private void PropertyGrid_MouseRightClick(object sender, GridItem item, MouseEventArgs e)
		{
			// The exact-type check means a subclass of DefaultPropertyDescriptor gets no menu; the
			// menu opens at the cursor in this grid's client coordinates.
			if(item != null && item.GridItemType == GridItemType.Property && item.PropertyDescriptor != null && item.PropertyDescriptor.GetType() == typeof(DefaultPropertyDescriptor) && ((DefaultPropertyDescriptor)item.PropertyDescriptor).ContextMenu != null)
				((DefaultPropertyDescriptor)item.PropertyDescriptor).ContextMenu.Show(this,PointToClient(MousePosition));
		}
		private void t_Tick(object sender, EventArgs e)
		{
			t.Stop();
			// The grid may be closed before the first tick (the timer is never disposed).
			if (IsDisposed)
				return;
			// If no child lies at that point, the filter gets a null control and never fires.
			filter = new PropertyGridMessageFilter(GetChildAtPoint(new Point(40, 40)), new MouseEventHandler(GridView_MouseUp));
			Application.AddMessageFilter(filter);
			Refresh();
		}
		private void PropertyGrid_Enter(object sender, EventArgs e)
		{}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Stopping the timer keeps a pending first tick from running, and removing the
				// filter drops the application's reference to this grid.
				t.Stop();
				if (filter != null)
				{
					Application.RemoveMessageFilter(filter);
					filter = null;
				}
			}
			base.Dispose(disposing);
		}
		public event MouseEventHandler MouseUp;
		private void GridView_MouseUp(object sender, MouseEventArgs e)
		{
			if (MouseUp != null)
				MouseUp(sender, e);

			if (e.Button == MouseButtons.Right)
				if (SelectedGridItem != null && MouseRightClick != null)
					MouseRightClick(sender, SelectedGridItem, e);
		}
		public delegate void MouseRightClickHandler(object sender, GridItem item, MouseEventArgs e);
		public event MouseRightClickHandler MouseRightClick;


		private void PropertyGrid_SelectedObjectsChanged(object sender, EventArgs e)
		{}
		/// <summary>
		/// Setting PropertySort here raises this handler again, but by then the value is
		/// Categorized and the cycle ends.
		/// </summary>
		private void PropertyGrid_PropertySortChanged(object sender, EventArgs e)
		{
			if( PropertySort == PropertySort.CategorizedAlphabetical)
				PropertySort = PropertySort.Categorized;
		}
		protected override void OnPropertySortChanged(EventArgs e)
		{
			base.OnPropertySortChanged(e);
		}
		public override void Refresh()
		{
			base.Refresh();
		}
		private PropertySort lastPropertySort;
	}
}
