/*
 * Design-time support for a SkinTabControl in the forms designer, offering two verbs that add or
 * delete tab pages through the designer host so the changes are recorded as component changes.
 * After each add or remove, the remove verb is enabled only while at least one page exists. Hit
 * testing lets a click reach the tab strip when the control is the primary selection, so the
 * designer can switch tabs. Designer host and selection services are fetched once on first use and
 * cached.
 */
namespace SkinTabDesigners
{
    using CCWin;
    using CCWin.SkinControl;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    internal class SkinTabControlDesigner : ParentControlDesigner
    {
        /// <summary>
        /// Filled in the constructor with exactly two verbs, add at index 0 and remove at index 1;
        /// UpdateVerbs and the Verbs getter rely on that order.
        /// </summary>
        private readonly DesignerVerbCollection verbs = new DesignerVerbCollection();
        private IDesignerHost designerHost;
        private ISelectionService selectionService;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SkinTabControlDesigner()
        {
            DesignerVerb addVerb = new DesignerVerb(ResourceHost.StringResources.GetMessage(14824), new EventHandler(this.AddTabPageClick));
            DesignerVerb removeVerb = new DesignerVerb(ResourceHost.StringResources.GetMessage(14838), new EventHandler(this.RemoveTabPageClick));
            this.verbs.AddRange(new DesignerVerb[] { addVerb, removeVerb });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddTabPageClick(object sender, EventArgs e)
        {
            SkinTabControl control = (SkinTabControl) base.Control;
            System.Windows.Forms.Control.ControlCollection oldControls = control.Controls;
            this.RaiseComponentChanging(TypeDescriptor.GetProperties(control)[ResourceHost.StringResources.GetMessage(14852)]);
            // Creating the page through the designer host sites it in the design container and
            // gives it a generated name, which is then copied into Text as the tab caption.
            SkinTabPage component = (SkinTabPage) this.DesignerHost.CreateComponent(typeof(SkinTabPage));
            component.Text = component.Name;
            control.TabPages.Add(component);
            this.RaiseComponentChanged(TypeDescriptor.GetProperties(control)[ResourceHost.StringResources.GetMessage(14852)], oldControls, control.TabPages);
            // Selecting the new page brings it to the front so it can be edited straight away.
            control.SelectedTab = component;
            this.UpdateVerbs();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveTabPageClick(object sender, EventArgs e)
        {
            SkinTabControl control = (SkinTabControl) base.Control;
            System.Windows.Forms.Control.ControlCollection oldControls = control.Controls;
            // With no selected tab, SelectedIndex is negative and there is no page to destroy, so
            // the verb does nothing.
            if (control.SelectedIndex < 0)
            {
                return;
            }
            this.RaiseComponentChanging(TypeDescriptor.GetProperties(control)[ResourceHost.StringResources.GetMessage(14852)]);
            // DestroyComponent takes the page out of the design container as well as out of
            // TabPages.
            this.DesignerHost.DestroyComponent(control.TabPages[control.SelectedIndex]);
            this.RaiseComponentChanged(TypeDescriptor.GetProperties(control)[ResourceHost.StringResources.GetMessage(14852)], oldControls, control.TabPages);
            // Selection moves to the tab control itself so it does not stay on the page that was
            // just destroyed.
            this.SelectionService.SetSelectedComponents(new IComponent[] { control }, SelectionTypes.Auto);
            this.UpdateVerbs();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateVerbs()
        {
            SkinTabControl control = (SkinTabControl) base.Control;
            // Goes through the Verbs getter, so the remove verb is disabled once the last page is
            // gone.
            this.Verbs[1].Enabled = control.TabPages.Count != 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // WM_NCHITTEST: turn HTTRANSPARENT into HTCLIENT
            if (m.Msg == CCWin.Win32.Const.WM.WM_NCHITTEST && m.Result.ToInt32() == -1)
            {
                m.Result = (IntPtr) 1;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool GetHitTest(Point point)
        {
            // Unless the tab control is the primary selection, false is returned so a click first
            // selects the control in the designer.
            if (this.SelectionService.PrimarySelection == base.Control)
            {
                CCWin.Win32.Struct.TCHITTESTINFO tchit = new CCWin.Win32.Struct.TCHITTESTINFO();
                tchit.Point = base.Control.PointToClient(point);
                tchit.Flags = 0;
                Message message = new Message();
                message.HWnd = base.Control.Handle;
                message.Msg = 0x130D;
                // The TCHITTESTINFO is copied into unmanaged memory because the message receives a
                // pointer in LParam; the buffer is released right after the call.
                IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(tchit));
                Marshal.StructureToPtr(tchit, lParam, false);
                message.LParam = lParam;
                // Calls the base window procedure directly, so the control's own handling answers
                // message 0x130D.
                base.WndProc(ref message);
                Marshal.FreeHGlobal(lParam);
                // A result of -1 gives false, so the designer handles the click.
                if (message.Result.ToInt32() == -1)
                {
                    return false;
                }
                return (tchit.Flags != 1);
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void PreFilterProperties(IDictionary properties)
        {
            // Drops the property whose name comes from resource 14872 before the base filter runs,
            // which hides it from the property grid.
            properties.Remove(ResourceHost.StringResources.GetMessage(14872));
            base.PreFilterProperties(properties);
        }

        public IDesignerHost DesignerHost
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (this.designerHost == null)
                {
                    this.designerHost = (IDesignerHost) base.GetService(typeof(IDesignerHost));
                }
                return this.designerHost;
            }
        }

        public ISelectionService SelectionService
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (this.selectionService == null)
                {
                    this.selectionService = (ISelectionService) base.GetService(typeof(ISelectionService));
                }
                return this.selectionService;
            }
        }

        public override SelectionRules SelectionRules
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (base.Control.Dock != DockStyle.Fill)
                {
                    return base.SelectionRules;
                }
                // A Fill-docked control gets neither move nor resize grips, only a visible
                // selection frame.
                return SelectionRules.Visible;
            }
        }

        public override DesignerVerbCollection Verbs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Recomputes the remove verb's Enabled state on every read, so it follows the
                // current tab count even when no add or remove verb has run.
                if (this.verbs.Count == 2)
                {
                    SkinTabControl control = (SkinTabControl) base.Control;
                    this.verbs[1].Enabled = control.TabCount != 0;
                }
                return this.verbs;
            }
        }
    }
}
