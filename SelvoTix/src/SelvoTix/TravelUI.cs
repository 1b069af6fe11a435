/*
 * Lets a property carry a custom display name and exposes it through a wrapping property
 * descriptor. RsiPropertyDescriptor forwards value reads, writes, resets and type queries to the
 * wrapped descriptor, so callers still reach the real property; only DisplayName and
 * ShouldSerializeValue behave differently. The base constructor copies the wrapped descriptor's
 * attributes, which is where DisplayName looks for the custom attribute.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace SelvoTix {
    ////////////////////////////////////////////////////////////////////////////

    [AttributeUsage(AttributeTargets.Property)]
    public class DisplayNameAttribute : Attribute {
        private string displayName;
        public DisplayNameAttribute(string dispName) { displayName = dispName; }
        public string DisplayName {
            get { return displayName; }
            set { displayName = value; }
        }
    }

    public class RsiPropertyDescriptor : PropertyDescriptor {
        System.ComponentModel.PropertyDescriptor basePropertyDescriptor;

        public RsiPropertyDescriptor(PropertyDescriptor basePropertyDescriptor)
            : base(basePropertyDescriptor) {
            this.basePropertyDescriptor = basePropertyDescriptor;
        }

        public override bool CanResetValue(object component) {
            return basePropertyDescriptor.CanResetValue(component);
        }

        public override System.Type ComponentType {
            get { return basePropertyDescriptor.ComponentType; }
        }

        public override string DisplayName {
            get {
                // Inside namespace SelvoTix this typeof resolves to the local
                // DisplayNameAttribute, not the System.ComponentModel one, so only properties
                // marked with the local attribute get a different label.
                DisplayNameAttribute attr = (DisplayNameAttribute)Attributes[typeof(DisplayNameAttribute)];
                if (attr != null) {
                    return attr.DisplayName;
                }
                // Without that attribute, the name falls back to whatever the wrapped descriptor
                // reports.
                return basePropertyDescriptor.DisplayName;
            }
        }

        public override string Description {
            get {
                return basePropertyDescriptor.Description;
            }
        }

        public override object GetValue(object component) {
            return basePropertyDescriptor.GetValue(component);
        }

        public override bool IsReadOnly {
            get { return basePropertyDescriptor.IsReadOnly; }
        }

        public override string Name {
            get { return basePropertyDescriptor.Name; }
        }

        public override Type PropertyType {
            get { return basePropertyDescriptor.PropertyType; }
        }

        public override void ResetValue(object component) {
            basePropertyDescriptor.ResetValue(component);
        }

        /// <summary>
        /// Always false, whatever the wrapped descriptor says, so no value is reported as needing
        /// to be persisted.
        /// </summary>
        public override bool ShouldSerializeValue(object component) {
            return false;
        }

        public override void SetValue(object component, object value) {
            basePropertyDescriptor.SetValue(component, value);
        }
    }
}
