using System;
using System.Collections.Generic;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// The project settings that the main window, the tabs, the sources and the outputs use.
	/// </summary>
	public interface ISettings
	{
		/// <summary>
		/// Gets the name of the project.
		/// </summary>
		string Name {get;}

		/// <summary>
		/// Gets the title of the documentation set.
		/// </summary>
		string Title {get;}

		/// <summary>
		/// Gets or sets the path of the project file.
		/// </summary>
		string Path {get; set;}

		/// <summary>
		/// Gets or sets the folder that the outputs are written to.
		/// </summary>
		string OutputPath {get; set;}

		/// <summary>
		/// Gets or sets the version of the program that wrote the project.
		/// </summary>
		double Version {get; set;}

		/// <summary>
		/// Gets or sets whether the project has unsaved changes.
		/// </summary>
		bool IsDirty {get; set;}

		/// <summary>
		/// Gets or sets the sources documented by the project.
		/// </summary>
		List<Source> Sources {get; set;}

		/// <summary>
		/// Gets or sets the outputs the project is published to.
		/// </summary>
		List<Output> Outputs {get; set;}

		/// <summary>
		/// Saves the project to a file.
		/// </summary>
		/// <param name="path">The file to write.</param>
		void Save(string path);

		/// <summary>
		/// Builds every output of the project.
		/// </summary>
		/// <param name="license">The license the program runs under.</param>
		/// <param name="view">Whether each output is opened after it is built.</param>
		void Build(TechWriterLicense license, bool view);

		/// <summary>
		/// Builds the outputs with the given name.
		/// </summary>
		/// <param name="license">The license the program runs under.</param>
		/// <param name="outputName">The name of the output to build, or <c>null</c> for all.</param>
		/// <param name="view">Whether each output is opened after it is built.</param>
		void Build(TechWriterLicense license, string outputName, bool view);
	}
}
