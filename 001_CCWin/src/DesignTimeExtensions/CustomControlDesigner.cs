/*
 * Tells the Windows Forms designer how a custom control may be resized and which of its properties
 * and events it lists. The resize rules are worked out on each read from the control's BorderType
 * and Orientation properties, found by name through TypeDescriptor, so a control without
 * BorderType stays sizeable on every side. The property and event filters drop fixed names before
 * the base filters run.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace DesignTimeExtensions
{
    internal partial class CustomControlDesigner : ControlDesigner
    {
        public CustomControlDesigner()
        {
            InitializeDesigner(this);
            AutoResizeHandles = true;
        }

        public override SelectionRules SelectionRules
        {
            get
            {
                SelectionRules selectionRules = base.SelectionRules;
                object component = base.Component;
                // AllSizeable is added first, so each later return can only keep or narrow it.
                selectionRules |= SelectionRules.AllSizeable;
                PropertyDescriptor borderTypeProperty = TypeDescriptor.GetProperties(component)["BorderType"];
                if (borderTypeProperty == null)
                {
                    return selectionRules;
                }
                // The unboxing cast needs BorderType to be a bool; a value of any other type
                // throws here.
                bool borderType = (bool)borderTypeProperty.GetValue(component);
                PropertyDescriptor orientationProperty = TypeDescriptor.GetProperties(component)["Orientation"];
                // A control with no Orientation property is treated as horizontal.
                Orientation orientation = Orientation.Horizontal;
                if (orientationProperty != null)
                {
                    orientation = (Orientation)orientationProperty.GetValue(component);
                }
                if (!borderType)
                {
                    return selectionRules;
                }
                switch (orientation)
                {
                    case Orientation.Horizontal:
                        // For example, a horizontal control with BorderType true keeps only its
                        // left and right handles, so only its width can be dragged; vertical keeps
                        // only height.
                        return selectionRules & ~SelectionRules.TopSizeable & ~SelectionRules.BottomSizeable;
                    case Orientation.Vertical:
                        return selectionRules & ~SelectionRules.LeftSizeable & ~SelectionRules.RightSizeable;
                    default:
                        return selectionRules;
                }
            }
        }

        protected override void PostFilterProperties(IDictionary properties)
        {
            // Removing a name that is not in the dictionary does nothing, so controls lacking some
            // of these properties are unaffected.
            properties.Remove("BackgroundImage");
            properties.Remove("ImageIndex");
            properties.Remove("ImageList");
            properties.Remove("Lines");
            properties.Remove("ImageKey");
            properties.Remove("ForeColor");
            properties.Remove("BackColor");
            // The base call comes after the removals, as for the events, and applies the
            // inheritance rules to the properties left.
            base.PostFilterProperties(properties);
        }

        protected override void PostFilterEvents(IDictionary events)
        {
            events.Remove("ChangeUICues");
            events.Remove("ItemDrag");
            events.Remove("LostFocus");
            events.Remove("GotFocus");
            events.Remove("DragLeave");
            events.Remove("DragOver");
            events.Remove("Click");
            events.Remove("DragDrop");
            events.Remove("DragEnter");
            events.Remove("Enter");
            events.Remove("Leave");
            events.Remove("StyleChanged");
            base.PostFilterEvents(events);
        }
    }
}
