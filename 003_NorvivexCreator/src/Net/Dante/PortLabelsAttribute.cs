/*
 * Attaches per-side channel labels to enum members and reads them back by reflection. Several
 * attributes may sit on one member, one for each PortAlign side. The label text is split once, in
 * the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Norvivex.Creator.Nodes.Shared;

namespace Norvivex.Creator.Net.Dante
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public class PortLabelsAttribute : Attribute
    {
        /// <summary>
        /// String.Split keeps empty pieces, so "a||b" gives three labels and a trailing separator
        /// adds an empty one.
        /// </summary>
        public PortLabelsAttribute(PortAlign portAlign, string labels, char separator = '|') 
        {
            this.Labels = labels.Split(separator);
            this.PortAlign = portAlign;
        }

        public string[] Labels { get; private set; }
        public PortAlign PortAlign { get; private set; }

        public static readonly string[] Empty = new string[] { };
        public static readonly PortAlign[] EmptyPortAligns = new PortAlign[] { };

        /// <summary>
        /// Uses the first attribute for the requested side. The target must be a named member,
        /// because an unnamed value makes Enum.GetName return null and GetField then throws.
        /// </summary>
        public static string[] Get(Enum target, PortAlign portAlign)
        {
            var targetType = target.GetType();
            var memInfo = targetType.GetField(Enum.GetName(targetType, target));
            var attributes = memInfo.GetCustomAttributes<PortLabelsAttribute>();

            var found = attributes.Where(x => x.PortAlign == portAlign);

            if (null != found && 0 < found.Count())
            {
                return found.First().Labels;
            }

            return PortLabelsAttribute.Empty;
        }

        /// <summary>
        /// Lists the sides in attribute order; a side attached twice appears twice.
        /// </summary>
        public static IEnumerable<PortAlign> GetPortAligns(Enum target)
        {
            var targetType = target.GetType();
            var memInfo = targetType.GetField(Enum.GetName(targetType, target));
            var attributes = memInfo.GetCustomAttributes<PortLabelsAttribute>();

            if (null != attributes && 0 < attributes.Count())
            {
                return attributes.Select(x => x.PortAlign);
            }

            return EmptyPortAligns;
        }
    }
}
