using System;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// A basic name-value tuple that can be stored in an XML serialized file.
	/// </summary>
	public class NameValue
	{
		private string mName;
		private object mValue;

		/// <summary>
		/// Gets or sets the name in the name-value pair.
		/// </summary>
		public string Name
		{
			get {return mName;}
			set {mName = value;}
		}

		/// <summary>
		/// Gets or sets the value in the name-value pair.
		/// </summary>
		public object Value
		{
			get {return mValue;}
			set {mValue = value;}
		}

		/// <summary>
		/// Creates a new name-value pair.
		/// </summary>
		/// <param name="name">The name in the name-value pair.</param>
		/// <param name="value">The value in the name-value pair.</param>
		public NameValue(string name, object value)
		{
			if (name == null)
				throw new ArgumentNullException("name");

			// Null values are rejected, so Value is non-null for instances built through this
			// constructor, though the setter still accepts null.
			if (value == null)
				throw new ArgumentNullException("value");

			mName = name;
			mValue = value;
		}
	}
}
