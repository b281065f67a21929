using System;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.General
{
    /// <summary>
    /// An object of the design that holds named properties and that other objects can link to:
    /// nodes, their properties, and panel objects such as groups and parameter sets.
    /// </summary>
    public interface ICreatorObject
    {
        /// <summary>
        /// The property of this object with the given name, or null.
        /// </summary>
        CreatorProperty GetProperty(string propertyName);

        /// <summary>
        /// The properties of other objects that are linked to this object.
        /// </summary>
        RemoteProperty[] GetRemoteProperties();

        /// <summary>
        /// The linked properties that belong to the given object.
        /// </summary>
        RemoteProperty[] GetRemoteProperties(ICreatorObject srcOwner);

        /// <summary>
        /// The panel objects (groups, parameter sets, ...) that are linked to this object.
        /// </summary>
        RemotePanelObject[] GetRemotePanelObjects();

        /// <summary>
        /// Drops the link to a remote property, remote panel object, node or panel object.
        /// </summary>
        void RemoveRemoteObject(object remoteObject);

        /// <summary>
        /// The name that the user gave this object.
        /// </summary>
        string LabelString { get; }
    }
}
