/*
 * Groups property configurations by node class, keeping input order. Callers can fetch all
 * properties that apply to a type number, or a single one by bank and name.
 */
using System;
using System.Collections;

namespace Norvivex.Creator.General
{
	/// <summary>
	/// PropertyConfigCollection の概要の説明です。
	/// </summary>
	public class PropertyConfigCollection
	{
		SortedList coll = new SortedList();

		// プロパティユーザーコントロールの初期化
		public PropertyConfigCollection(PropertyConfig[] properties)
		{
			for(int i = 0; i < properties.Length; i++)
			{
				// プロパティのクラスをキーにする
				ArrayList nodes = (ArrayList)coll[properties[i].NodeClass];
				if(nodes == null)
				{
					// プロパティのクラスのリストがなければ、新規作成
					nodes = new ArrayList();
				}
				// プロパティリストにプロパティを追加する
				nodes.Add(properties[i]);
				// プロパティのクラスをキーにし、プロパティのリストを追加する
				coll[properties[i].NodeClass] = nodes;
			}
		}

		public PropertyConfig[] this[String nodeClassName, int typeNumber]{
			// オブジェクトのクラスと、タイプナンバーから、検索する
			get {
				ArrayList list = new ArrayList();
				// An unknown class gives null, while a known class with no matching type gives an
				// empty array.
				ArrayList nodes = (ArrayList)coll[nodeClassName];
				// オブジェクトのクラスを引数に、そのオブジェクトリストを取得
				if(nodes == null)
					return null;
				// A null Types list means the property applies to every type number.
				foreach(PropertyConfig property in nodes){
					// オブジェクトリストからタイプのリストから存在をチェック
					if(property.Types == null || property.Types.Contains(typeNumber)){
						// タイプが一致すれば、リストに追加
						list.Add(property);
					}
				}
				// リストをプロパティ配列に変換し返却
				return (PropertyConfig[])(list.ToArray(typeof(PropertyConfig)));
			}
		}

		public PropertyConfig this[String nodeClassName, int typeNumber, String bankName, String propertyName]{
			// オブジェクトのクラスと、タイプナンバーから、検索する
			get {
				// オブジェクトのクラスを引数に、そのオブジェクトリストを取得
				ArrayList nodes = (ArrayList)coll[nodeClassName];
				if(nodes == null)
					return null;
				// Returns the first match in input order; bankName and propertyName are compared
				// as strings with ==, so null matches only null.
				foreach(PropertyConfig property in nodes){
					// オブジェクトリストからタイプのリストから存在をチェック
					if(property.Types == null || property.Types.Contains(typeNumber)){
						// タイプが一致すれば、プロパティコンフィグを返却
						if(property.BankName == bankName && property.Name == propertyName){
							return property;
						}
					}
				}
				return null;
			}
		}
	}
}
