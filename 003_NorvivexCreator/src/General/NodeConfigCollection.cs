/*
 * Indexes node configurations by class name and then by type number, both held in sorted lists,
 * and returns single entries or per-class arrays.
 */
using System;
using System.Collections;

namespace Norvivex.Creator.General
{
	/// <summary>
	/// NodeConfigCollection の概要の説明です。
	/// </summary>
	public class NodeConfigCollection
	{
		SortedList coll = new SortedList();

		public NodeConfigCollection(NodeConfig[] nodes)
		{
			// Type numbers are stored as string keys, so they sort as text: type 10 comes before
			// type 2 in the returned arrays, and a repeated class and type throws.
			for(int i = 0; i < nodes.Length; i++)
			{
				// プロパティのクラスをキーにする
				SortedList sub = (SortedList)coll[nodes[i].Class];
				if(sub == null)
				{
					// プロパティのクラスのリストがなければ、新規作成
					sub = new SortedList();
				}
				// プロパティリストにプロパティを追加する
				sub.Add(nodes[i].Type.ToString(), nodes[i]);
				// プロパティのクラスをキーにし、プロパティのリストを追加する
				coll[nodes[i].Class] = sub;
			}
		}

		public NodeConfig this[String nodeClassName, int typeNumber]{
			// オブジェクトのクラスと、タイプナンバーから、検索する
			get {
				SortedList sub = (SortedList)coll[nodeClassName];
				// オブジェクトのクラスを引数に、そのオブジェクトリストを取得
				NodeConfig node = (NodeConfig)sub[typeNumber.ToString()];
				// リストの中から、タイプナンバーで目的のノードコンフィグ情報を取得
				return node;
			}
		}

		public NodeConfig[] this[String nodeClassName]{
			// NodeConfigクラス（名）でアクセスした時には
			// NodeConfigの一覧をクラス名で指定可能
			get {
				return(NodeConfig[])((new ArrayList(((SortedList)coll[nodeClassName]).Values)).ToArray(typeof(NodeConfig)));
			}
		}

		public NodeConfig[] this[int index]{
			// NodeConfigを番号でアクセスした時には
			// NodeConfigを番号で指定可能
			get {
				// index counts classes in class-name order, starting at 0.
				return(NodeConfig[])((new ArrayList(((SortedList)coll.GetByIndex(index)).Values)).ToArray(typeof(NodeConfig)));
			}
		}
	}
}
