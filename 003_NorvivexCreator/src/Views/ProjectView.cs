/*
 * Decides which node types the project-level graph view accepts. A type passes if it or an
 * ancestor carries the CanAddToProjectAttribute marker, or if it matches one of a fixed set of
 * node classes. Any other type is left to the base GraphView.
 */
using System;
using System.Windows;
using Northwoods.Go;
using Norvivex.Creator.Nodes;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace Norvivex.Creator.Views
{
    public class ProjectView : GraphView
    {
        public override string GetToolTip()
        {
            return "Project View";
        }

        /// <summary>
        /// ESP and SmartNode also accept their subclasses. The other listed types must match
        /// exactly, so a subclass of Camera, for example, passes only through the marker attribute
        /// or the base check.
        /// </summary>
        protected override bool CanAdd(Type type)
        {
            if (CanAddToProjectAttribute.CanAdd( type ))
            {
                return true;
            }

            if (type == typeof( ESP ) || type.IsSubclassOf( typeof( Nodes.ESP ) ))
            {
                return true;
            }

            if (type == typeof( Technic ))
            {
                return true;
            }

            if (type == typeof( Nodes.Gonzo ))
            {
                return true;
            }

            if (type == typeof( Nodes.DeviceNode ))
            {
                return true;
            }

            if (type == typeof( Nodes.LineInput ))
            {
                return true;
            }
            if (type == typeof( SmartNode ) || type.IsSubclassOf( typeof( SmartNode ) ))
            {
                return true;
            }
            if (type == typeof( Camera ))
            {
                return true;
            }
            return base.CanAdd( type );
        }
    }

    [AttributeUsage( AttributeTargets.Class, AllowMultiple = false, Inherited = true )]
    public class CanAddToProjectAttribute : Attribute
    {
        /// <summary>
        /// The search runs with inherit set to true and the attribute is declared Inherited, so
        /// marking a base class also admits every class derived from it.
        /// </summary>
        public static bool CanAdd(Type type)
        {
            return type.GetCustomAttributes( typeof( CanAddToProjectAttribute ), true ).Length > 0;
        }
    }
}
