/*
 * Holds one connection between two node ports, read from the log-file form and written out as a
 * PortLink element. DeserializeFrom fills each end's reference id, index and alignment from the
 * "to" and "from" children. SerializeTo writes each end's node id instead, so ToNodeID and
 * FromNodeID must be assigned between the two calls, or both are written as 000000.
 */
using System;
using Norvivex.Creator.Nodes.Shared;
using System.Xml;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.FileConverters
{
	/// <summary>
	/// ポートリンク用オブジェクト
	/// </summary>
	class PortLinkInfo
	{
		private int _toRefID;
		private int _toIndex;
		private PortAlign _toPortAlign;
		private int _toNodeID;

		private int _fromRefID;
		private int _fromIndex;
		private PortAlign _fromPortAlign;
		private int _fromNodeID;

		///--------------------------------------------------------------------
		#region コンストラクタ

		private PortLinkInfo()
		{
		}

		#endregion

		///--------------------------------------------------------------------
		#region プロパティ

		public int ToRefID
		{
			get { return _toRefID; }
			set { _toRefID = value; }
		}

		public int ToIndex
		{
			get { return _toIndex; }
			set { _toIndex = value; }
		}

		public PortAlign ToPortAlign
		{
			get { return _toPortAlign; }
			set { _toPortAlign = value; }
		}

		public int ToNodeID
		{
			get { return _toNodeID; }
			set { _toNodeID = value; }
		}

		public int FromRefID
		{
			get { return _fromRefID; }
			set { _fromRefID = value; }
		}

		public int FromIndex
		{
			get { return _fromIndex; }
			set { _fromIndex = value; }
		}

		public PortAlign FromPortAlign
		{
			get { return _fromPortAlign; }
			set { _fromPortAlign = value; }
		}

		public int FromNodeID
		{
			get { return _fromNodeID; }
			set { _fromNodeID = value; }
		}

		#endregion

		///--------------------------------------------------------------------
		#region オブジェクトシリアライズ関連メソッド

		#region ログファイル関連メソッド

		/// <summary>
		/// ポート情報をデシリアライズします。
		/// </summary>
		public static PortLinkInfo DeserializeFrom ( XmlNode xmlNode )
		{
			// A null node yields null rather than an empty link.
			if ( xmlNode == null ) {return null;}

			PortLinkInfo result = new PortLinkInfo();
			// Only direct children named exactly "to" or "from", in lower case, are read, and
			// others are ignored. A repeated element overwrites the earlier values, and a missing
			// end stays at 0 with default(PortAlign).
			foreach ( XmlNode node in xmlNode )
			{
				if ( node.Name == "to" )
				{
					result._toRefID = int.Parse ( node.Attributes["refid"].Value );
					result._toIndex = int.Parse ( node.Attributes["index"].Value );
					// The text is upper-cased before the case-sensitive Enum.Parse, so it can only
					// match PortAlign members whose names are all upper case. A missing attribute
					// throws NullReferenceException.
					result._toPortAlign = (PortAlign) Enum.Parse ( typeof ( PortAlign ), node.Attributes["position"].Value.ToUpper() );
				}
				else if ( node.Name == "from" )
				{
					result._fromRefID = int.Parse ( node.Attributes["refid"].Value );
					result._fromIndex = int.Parse ( node.Attributes["index"].Value );
					result._fromPortAlign = (PortAlign) Enum.Parse ( typeof ( PortAlign ), node.Attributes["position"].Value.ToUpper() );
				}
			}
			return result;
		}

		#endregion

		#region XMLファイル関連メソッド

		public void SerializeTo ( XmlTextWriter writer )
		{
			writer.WriteStartElement ( "PortLink" );

			writer.WriteStartElement ( "To" );
			// The node id is zero-padded to six digits, so 42 is written as "000042".
			writer.WriteAttributeString ( "nodeID", _toNodeID.ToString("000000") );
			writer.WriteAttributeString ( "align", this.ToPortAlign.ToString() );
			writer.WriteAttributeString ( "index", _toIndex.ToString() );
			writer.WriteEndElement ();

			writer.WriteStartElement ( "From" );
			writer.WriteAttributeString ( "nodeID", _fromNodeID.ToString("000000") );
			writer.WriteAttributeString ( "align", this.FromPortAlign.ToString() );
			writer.WriteAttributeString ( "index", _fromIndex.ToString() );
			writer.WriteEndElement ();

			writer.WriteEndElement ();
		}

		#endregion

		#endregion
	}
}
