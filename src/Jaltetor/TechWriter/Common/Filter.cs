using System;
using System.Text.RegularExpressions;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// Leaves items of a source out of the documentation. The item name may be a pattern with
	/// * (any run of characters) and ? (any one character); "*" leaves out the whole item type.
	/// </summary>
	[Serializable]
	public class Filter
	{
		private string mItemType;
		private string mItemName;

		/// <summary>
		/// Constructor for serialization.
		/// </summary>
		public Filter()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="itemType">The type of item filtered, such as "Elements".</param>
		/// <param name="itemName">The name or name pattern of the items filtered.</param>
		public Filter(string itemType, string itemName)
		{
			mItemType = itemType;
			mItemName = itemName;
		}

		/// <summary>
		/// Gets or sets the type of item filtered, such as "Elements" or "Simple Types".
		/// </summary>
		public string ItemType
		{
			get {return mItemType;}
			set {mItemType = value;}
		}

		/// <summary>
		/// Gets or sets the name or name pattern of the items filtered.
		/// </summary>
		public string ItemName
		{
			get {return mItemName;}
			set {mItemName = value;}
		}

		/// <summary>
		/// Returns whether the filter leaves out the named item of the given type.
		/// </summary>
		/// <param name="itemType">The type of the item.</param>
		/// <param name="itemName">The name of the item.</param>
		/// <returns><c>true</c> if the item is filtered out.</returns>
		public bool Matches(string itemType, string itemName)
		{
			if ((mItemType != itemType) || (mItemName == null) || (itemName == null))
				return false;

			string pattern = "^" + Regex.Escape(mItemName).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
			return Regex.IsMatch(itemName, pattern, RegexOptions.Singleline);
		}

		/// <summary>
		/// Returns a string representation of the filter.
		/// </summary>
		public override string ToString()
		{
			return mItemType + ": " + mItemName;
		}
	}
}
