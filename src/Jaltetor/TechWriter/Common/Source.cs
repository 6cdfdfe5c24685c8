using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// A collection of project items and information about where they came from.
	/// </summary>
	[Serializable]
	public abstract class Source : IDescribable
	{
		#region Constants

		/// <summary>
		/// Identifies the collection of items in the Source.
		/// </summary>
		public const string SourceItems = "Sources";

		#endregion

		#region Private Members

		private string mName;
		private string mStatus;
		private List<Filter> mFilters;
		private List<Annotation> mAnnotations;

		#endregion

		#region Abstract Members

		/// <summary>
		/// Gets or sets a brief description of the source.
		/// </summary>
		[Browsable(false)]
		public abstract string Description {get; set;}

		/// <summary>
		/// Gets the title of the source.
		/// </summary>
		public abstract string Title {get;}

		/// <summary>
		/// Gets a label describing the type of source, i.e. XMI, XSD.
		/// </summary>
		public abstract string SourceType {get;}

		/// <summary>
		/// Gets information about where the source resides.
		/// </summary>
		[XmlIgnore]
		public abstract string Location {get;}

		/// <summary>
		/// Loads data for the source.
		/// </summary>
		/// <param name="settings">Project settings.</param>
		public abstract void Load(ISettings settings);

		/// <summary>
		/// Applies all filters in the source to the source content.
		/// </summary>
		public abstract void ApplyFilters();

		/// <summary>
		/// Returns a list of items to be rendered in a preview image.
		/// </summary>
		/// <returns>A list of one or more items representing the source.</returns>
		public abstract List<IDescribable> GetPreviewItems();

		/// <summary>
		/// Returns an English language description of the specified item type.
		/// </summary>
		/// <param name="itemType">A type of item supported by the source.</param>
		/// <returns>A category name appropriate for display in the TechWriter main window.</returns>
		public abstract string GetItemTypeLabel(string itemType);

		/// <summary>
		/// Returns an identifier for the type of an individual item in the source.
		/// </summary>
		/// <param name="item">An item loaded from the source.</param>
		/// <returns>An item type suitable for passing to <see cref="GetItemTypeLabel"/> or <c>null</c>
		/// if no type information is applicable for the specified item.</returns>
		public abstract string GetTypeOfItem(IDescribable item);
		
		/// <summary>
		/// Returns a list of top-level items in a source.
		/// </summary>
		/// <returns>A list of top-level item types. These item types may later be used with
		/// calls to <see cref="GetTopLevelItems"/></returns>
		public abstract List<string> GetTopLevelItemTypes();

		/// <summary>
		/// Returns a list of top level items in the specified source.
		/// </summary>
		/// <param name="itemType">One of the item types returned by <see cref="GetTopLevelItemTypes"/>.</param>
		/// <returns>A list of one or more items from the source. These items can later
		/// be passed to <see cref="GetSubItems"/> to return sub items. In a UI application,
		/// these items can be displayed in a grid or list control for the user to select
		/// items to document.</returns>
		public abstract List<IDescribable> GetTopLevelItems(string itemType);

		/// <summary>
		/// Returns the item type that should be used for sub-items of the specified top level type.
		/// </summary>
		/// <param name="itemType">A top level item type to return the sub item type for.</param>
		/// <returns>The sub-item type for the specified top-level type.</returns>
		public abstract string GetSubItemType(string itemType);

		/// <summary>
		/// Returns a list of sub-items for the specified item.
		/// </summary>
		/// <param name="item">An item reference.</param>
		/// <param name="itemType">An item type.</param>
		/// <returns>A collection of zero or more items.</returns>
		public abstract List<IDescribable> GetSubItems(IDescribable item, string itemType);

		/// <summary>
		/// Returns a list of sources that are required in order to use this source.
		/// </summary>
		/// <returns>The list of sources that must be imported before this source is loaded.</returns>
		public abstract List<Source> GetDependencies();

		/// <summary>
		/// Returns a list of annotations in the current source that no longer apply.
		/// This method can only be called when a source is resolved to its 
		/// document and connected to the project framework.
		/// </summary>
		/// <returns>A list of annotations that have been mismatched.</returns>
		public abstract List<Annotation> GetMismatchedAnnotations();

		#endregion

		/// <summary>
		/// Constructor.
		/// </summary>
		protected Source()
		{
			mFilters = new List<Filter>();
			mAnnotations = new List<Annotation>();
		}

		#region Public Instance Properties

		/// <summary>
		/// Gets or sets a readable, descriptive name for the source.  
		/// This name will be used when referring to to the source in the UI.
		/// </summary>
		[Category("Design"), Description("Name of source")]
		public string Name
		{
			get {return mName;}
			set {mName = value;}
		}

		/// <summary>
		/// Gets a label that is unique for the source within its project.
		/// </summary>
		[XmlIgnore]
		public string Label
		{
			// The label is the name, so uniqueness within the project depends on names being
			// unique.
			get {return this.Name;}
		}

		/// <summary>
		/// Gets or sets the list of annotations that should be applied to
		/// objects obtained from this source.
		/// </summary>
		[XmlElement(typeof(Annotation), ElementName="Annotation")]
		public List<Annotation> Annotations {
			get {return mAnnotations;}
			set {mAnnotations = value;}
		}

		/// <summary>
		/// Gets or sets the list of filters that should be applied to
		/// objects obtained from this source.
		/// </summary>
		[XmlElement(typeof(Filter), ElementName="Filter")]
		public List<Filter> Filters {
			get {return mFilters;}
			set {mFilters = value;}
		}

		/// <summary>
		/// Gets or sets the status of the source.  The status is used
		/// to describe the outcome of a document loading operation.
		/// </summary>
		[XmlIgnore]
		public string Status
		{
			get {return mStatus;}
			set {mStatus = value;}
		}

		/// <summary>
		/// Gets whether the source should be excluded from the
		/// current documentation set.
		/// </summary>
		public bool Exclude
		{
			// No source is ever excluded; this always returns false.
			get {return false;}
		}

		#endregion

		/// <summary>
		/// Returns a string representation of the source.
		/// </summary>
		/// <returns>Returns <see cref="Name"/>.</returns>
		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// Clones a source.
		/// </summary>
		/// <returns>A new copy of the original source instance.</returns>
		public Source Clone()
		{
			// Shallow copy: the clone shares the same Filters and Annotations lists with the
			// original.
			return MemberwiseClone() as Source;
		}

		/// <summary>
		/// Copies a collection of sources into a dictionary, overwriting sources with the same
		/// location.
		/// </summary>
		/// <param name="sources">A collection of sources obtained from a call to another instance's
		/// <see cref="Settings.Sources"/> property.</param>
		public static Dictionary<string, Source> ListToDictionary(List<Source> sources)
		{
			Dictionary<string, Source> dict = new Dictionary<string, Source>();
			// Later sources win when two share a Location; a null Location throws
			// ArgumentNullException and a null list throws NullReferenceException.
			foreach( Source source in sources)
				dict[source.Location] = source;
			return dict;
		}
	}
}
