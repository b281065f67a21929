/*
 * Collects one snapshot's property settings for a node and writes them back out as a Snapshot
 * element. DeserializeFrom converts each "property" child through PropertyInfo.ConvertPropertyInfo
 * using the node's class name and type number. It drops entries that fail to convert or that map
 * to the common label, and sorts the rest with PropertyInfoComparator. SerializeTo then writes
 * them in that sorted order.
 */
using System;
using System.Collections;
using System.Xml;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.FileConverters
{
	/// <summary>
	/// スナップショット用オブジェクト
	/// </summary>
	class SnapshotInfo
	{
		private string _name;
		private ArrayList _snapshotPropInfoList = new ArrayList();

		///--------------------------------------------------------------------
		#region コンストラクタ

		private SnapshotInfo()
		{
		}

		#endregion

		///--------------------------------------------------------------------
		#region プロパティ

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		#endregion

		///--------------------------------------------------------------------
		#region オブジェクトシリアライズ関連メソッド

		#region ログファイル関連メソッド

		/// <summary>
		/// ログファイル形式に定義されているオブジェクト（スナップショット）をデシリアライズします。
		/// </summary>
		public static SnapshotInfo DeserializeFrom ( XmlNode xmlNode, NodeInfo nodeInfo )
		{
			if ( xmlNode == null || nodeInfo == null ) {return null;}

			SnapshotInfo result = new SnapshotInfo();
			// snapshotName is optional; without it, Name stays null.
			if ( xmlNode.Attributes["snapshotName"] != null )
			{
				result.Name = xmlNode.Attributes["snapshotName"].Value;
			}
			foreach ( XmlNode node in xmlNode )
			{
				if ( node.Name == "property" )
				{
					string orgPropName = node.Attributes["propertyName"].Value;
					string propValue = node.Attributes["value"].Value;
					// Each property is converted with the fixed section "MAIN". A missing
					// propertyName or value attribute throws NullReferenceException.
					PropertyInfo propInfo = PropertyInfo.ConvertPropertyInfo ( 
						nodeInfo.ClassName, nodeInfo.TypeNumber, 
						"MAIN", orgPropName, propValue );
					// Entries converted to the common label, which is where the converters put
					// "Name", are left out.
					if ( propInfo != null && propInfo.Name != Global.PROP_COMMON_LABEL )
					{
						result._snapshotPropInfoList.Add ( propInfo );
					}
				}
			}
			result._snapshotPropInfoList.Sort ( new PropertyInfoComparator() );
			return result;
		}

		#endregion

		#region XMLファイル関連メソッド

		public virtual void SerializeTo ( XmlTextWriter writer )
		{
			writer.WriteStartElement ( "Snapshot" );
			writer.WriteAttributeString ( "name", Name );

			foreach ( PropertyInfo propInfo in _snapshotPropInfoList )
			{
				writer.WriteStartElement ( "Property" );
				writer.WriteAttributeString ( "targetProp", propInfo.Name );
				writer.WriteAttributeString ( "targetValue", propInfo.Value );
				writer.WriteEndElement ();
			}

			writer.WriteEndElement ();
		}

		#endregion

		#endregion
	}
}
