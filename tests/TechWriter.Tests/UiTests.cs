/*
 * Drives the WinForms UI directly. Menus, wizards and tabs are found by control name and operated
 * through PerformClick, OnPageNext and property setters. The tests then check the resulting
 * project state or the built DocBook text. Dialogs that would block are answered by AnswerDialogs,
 * from a timer that runs on the UI thread while they are shown. The Help menu tests put a script
 * named xdg-open first on PATH so that it records the argument it receives.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Schema;
using Xunit;

namespace Jaltetor.TechWriter.Tests
{
	public class UiTests
	{
		// Keeps the DocBook text that SchemaProject.Build hands to its outputs.
		class CaptureOutput : Output
		{
			/// <summary>
			/// Raw text of the built file, which the tests search with plain string checks.
			/// </summary>
			public string Book;
			public override void Publish(TechWriterLicense license, ISettings settings, string input)
			{
				Book = File.ReadAllText(input);
			}
		}

		static string DataPath(string name)
		{
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Ui", name);
		}

		static T Find<T>(Control parent, string name) where T : Control
		{
			// Searches all descendants and throws if no control has this name.
			return (T)parent.Controls.Find(name, true)[0];
		}

		// A project holding shop.xsd, loaded.
		static SchemaProject ShopProject()
		{
			SchemaProject project = new SchemaProject();
			XsdSource source = new XsdSource();
			source.SchemaPath = DataPath("shop.xsd");
			source.Name = "shop";
			source.Load(project);
			project.Sources.Add(source);
			return project;
		}

		static string Build(SchemaProject project)
		{
			CaptureOutput output = new CaptureOutput();
			output.Name = "capture";
			project.Outputs.Add(output);
			project.OutputPath = Path.GetTempPath();
			project.Build(new TechWriterLicense("", "", LicenseType.Trial, 0), false);
			return output.Book;
		}

		// Runs an action that shows dialogs: a message box is answered with the button given, any other dialog is
		// cancelled. Gives each dialog's title and its controls' text (a message box's buttons), in the order they came.
		static string[] AnswerDialogs(string button, Action action)
		{
			List<string> dialogs = new List<string>();
			// A WinForms Timer ticks on the thread running the message loop, which a modal dialog
			// keeps pumping. The handler can therefore reach the dialog while action is still
			// blocked inside it.
			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				// ToArray takes a snapshot, because clicking or closing a form changes OpenForms
				// during the loop.
				foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
				{
					// Title followed by each control's text, space-separated; a Yes/No/Cancel box
					// titled TechWriter gives 'TechWriter Yes No Cancel'.
					dialogs.Add(form.Controls.Cast<Control>().Aggregate(form.Text, (s, c) => s + " " + c.Text));
					// '&' mnemonics are stripped, so '&Yes' matches 'Yes'.
					Button answer = form.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == button);
					// Only message boxes get the named button pressed; any other modal form, such
					// as a file dialog, is closed, which acts as Cancel.
					if (form.GetType().Name.Contains("MessageBox") && answer != null)
						answer.PerformClick();
					else
						form.Close();
				}
			};
			timer.Start();
			// Stopped in finally so that a failing action leaves no timer answering later dialogs.
			try { action(); } finally { timer.Stop(); }
			return dialogs.ToArray();
		}

		[Fact]
		public void CancellingTheSaveDialogKeepsTheProjectOpenAndStopsTheBuild()
		{
			using (MainForm form = new MainForm(null))
			{
				MenuStrip menu = Find<MenuStrip>(form, "mMainMenu");
				ToolStripItemCollection file = ((ToolStripMenuItem)menu.Items["mFileMenu"]).DropDownItems;
				file["mNewProjectItem"].PerformClick();
				// The project is a private field of MainForm, so reflection fetches it in order to
				// add an output and mark it dirty.
				SchemaProject project = (SchemaProject)typeof(MainForm).GetField("mProject", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
				project.Outputs.Add(new DocBookOutput("Book", "book"));
				project.IsDirty = true;

				// Yes to saving the changes, then Cancel in the save dialog: the project stays open.
				string[] dialogs = AnswerDialogs("Yes", file["mCloseProjectItem"].PerformClick);
				// First comes the save-changes question; the second dialog is the save file
				// dialog, closed unanswered.
				Assert.Equal("TechWriter Yes No Cancel", dialogs[0]);
				Assert.Equal(2, dialogs.Length);
				// Close Project is still enabled, so the project was not closed.
				Assert.True(file["mCloseProjectItem"].Enabled);

				// Yes to saving before the build, then Cancel: nothing more is asked and nothing is built.
				dialogs = AnswerDialogs("Yes", ((ToolStripMenuItem)menu.Items["mBuildMenu"]).DropDownItems["mBuildProjectItem"].PerformClick);
				// The save dialog that follows is closed as well, and Path stays null because
				// nothing was saved.
				Assert.Equal("Project needs saved Yes No", dialogs[0]);
				Assert.Equal(2, dialogs.Length);
				Assert.Null(project.Path);
			}
		}

		[Fact]
		public void SourceWizardAddsLoadedSchemaAndOffersItsImport()
		{
			SchemaProject project = new SchemaProject();
			SourceWizard wizard = new SourceWizard(project, project.Sources);
			wizard.OnPageNext();
			Find<TextBox>(wizard, "mFileName").Text = DataPath("shop.xsd");
			wizard.OnPageNext();
			// A loaded schema moves on to naming. shop.xsd depends on base.xsd, which the project
			// lacks, so a dependencies page follows and naming is not the last step.
			Assert.IsType<SourceNamePage>(wizard.Pages[wizard.CurrentPageIndex]);
			Assert.False(wizard.LastPage);
			wizard.OnPageNext();
			Assert.IsType<DependenciesPage>(wizard.Pages[wizard.CurrentPageIndex]);
			Assert.True(wizard.LastPage);
			wizard.OnFinish();

			Assert.Equal("Connected", wizard.Source.Status);
			Assert.Equal("Xsd", wizard.Source.SourceType);
			Assert.Contains("shop:basket", wizard.Source.GetTopLevelItems("Elements").Select(i => i.Name));
			// The offered dependency points at base.xsd; only file names are compared.
			Assert.Equal(Path.GetFileName(DataPath("base.xsd")), Path.GetFileName(wizard.Dependencies.Single().Location));

			// A project that has the import already is not offered it again.
			project.Sources.Add(wizard.Dependencies[0]);
			wizard = new SourceWizard(project, project.Sources);
			wizard.OnPageNext();
			Find<TextBox>(wizard, "mFileName").Text = DataPath("shop.xsd");
			wizard.OnPageNext();
			// With base.xsd already among the sources there is nothing to offer, so the wizard can
			// finish here.
			Assert.True(wizard.LastPage);
		}

		[Fact]
		public void SourceWizardStaysOnTheFileStepForAFileThatIsNoSchema()
		{
			SchemaProject project = new SchemaProject();
			SourceWizard wizard = new SourceWizard(project, project.Sources);
			wizard.OnPageNext();
			Find<TextBox>(wizard, "mFileName").Text = DataPath("bad.xsd");
			// The load error arrives as exactly one message box, answered OK.
			string message = AnswerDialogs("OK", wizard.OnPageNext).Single();

			Assert.Contains("Unable to load schema", message);
			Assert.IsType<SchemaFilePage>(wizard.Pages[wizard.CurrentPageIndex]);
			Assert.Null(wizard.Source);
		}

		[Fact]
		public void SourceWizardEditsACopySoThatCancelChangesNothing()
		{
			SchemaProject project = ShopProject();
			Source original = project.Sources[0];
			// Passing an existing source opens the wizard to edit it.
			SourceWizard wizard = new SourceWizard(project, original);
			wizard.Show();
			wizard.OnPageNext();
			Find<TextBox>(wizard, "mFriendlyName").Text = "Renamed";
			// The rename goes to a copy; the original keeps its name before Finish.
			Assert.Equal("shop", original.Name);
			wizard.OnFinish();

			// Finish yields the edited copy: a different object with the new name and the same
			// number of elements.
			Assert.NotSame(original, wizard.Source);
			Assert.Equal("Renamed", wizard.Source.Name);
			Assert.Equal("Connected", wizard.Source.Status);
			Assert.Equal(original.GetTopLevelItems("Elements").Count, wizard.Source.GetTopLevelItems("Elements").Count);
		}

		[Fact]
		public void AddOutputPageRefusesAnEmptyOrUsedName()
		{
			SchemaProject project = new SchemaProject();
			project.Outputs.Add(new PdfOutput("PDF Document", "a"));
			OutputWizard wizard = new OutputWizard(project);
			wizard.Show();
			// Selecting the second list entry fills mName with that entry's default name.
			Find<ListView>(wizard, "mItemList").Items[1].Selected = true;
			TextBox name = Find<TextBox>(wizard, "mName");
			Assert.Equal("PDF Document", name.Text);
			// 'PDF Document' is already used by the existing output, so the page is not ready; a
			// name of only whitespace is refused too.
			Assert.False(wizard.NextPageReady);
			name.Text = " ";
			Assert.False(wizard.NextPageReady);
			name.Text = "Manual";
			Assert.True(wizard.NextPageReady);

			wizard.OnFinish();
			Assert.IsType<PdfOutput>(wizard.Output);
			Assert.Equal("Manual", wizard.Output.Name);
		}

		[Fact]
		public void FilterTabUncheckedElementIsLeftOutOfTheBuild()
		{
			SchemaProject project = ShopProject();
			using (Form form = new Form())
			{
				FilterTab tab = new FilterTab();
				form.Controls.Add(tab);
				form.Show();
				tab.Bind(project);
				// The first child of the first source node is the Elements group.
				TreeNode elements = Find<TreeView>(tab, "mTree").Nodes[0].Nodes[0];
				elements.Expand();
				// Unchecking writes a filter to the source straight away, so it is still there
				// after the form is disposed.
				elements.Nodes.Cast<TreeNode>().Single(n => n.Text == "shop:coupon").Checked = false;
			}
			Filter filter = project.Sources[0].Filters.Single();
			Assert.Equal("Elements", filter.ItemType);
			Assert.Equal("shop:coupon", filter.ItemName);
			// Only the unchecked element is missing from the build.
			string book = Build(project);
			Assert.Contains("<refentrytitle>shop:basket</refentrytitle>", book);
			Assert.DoesNotContain("<refentrytitle>shop:coupon</refentrytitle>", book);
		}

		[Fact]
		public void AnnotateTabOverridesShowInTheBuild()
		{
			SchemaProject project = ShopProject();
			using (Form form = new Form())
			{
				AnnotateTab tab = new AnnotateTab();
				form.Controls.Add(tab);
				form.Show();
				tab.Bind(project);
				TreeView tree = Find<TreeView>(tab, "mTree");
				Find<TextBox>(tab, "mTitle").Text = "Shop Reference";
				// Element shop:basket, found three levels below the first root node.
				TreeNode basket = tree.Nodes[0].Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "shop:basket");
				tree.SelectedNode = basket;
				TextBox description = Find<TextBox>(tab, "mDescription");
				// The box starts with the schema's own description text.
				Assert.Equal("A basket. ", description.Text);
				description.Text = "Where goods wait.";
			}
			Assert.Equal("Shop Reference", project.Annotations.Single(a => a.ItemType == "Sources" && a.AnnotationType == AnnotationType.Title).Text);
			Annotation annotation = project.Sources[0].Annotations.Single();
			// The key format is ItemType|ItemName|ParentType|ParentName|AnnotationType, with empty
			// parent parts for a top-level element.
			Assert.Equal("Elements|shop:basket|||Description", annotation.Key);
			string book = Build(project);
			Assert.Contains("Shop Reference", book);
			Assert.Contains("Where goods wait.", book);
			// The schema's original description no longer appears as element content in the book.
			Assert.DoesNotContain(">A basket. <", book);
		}

		[Fact]
		public void ContactSupportHandsItsAddressToTheDesktopOpener()
		{
			Assert.Equal("mailto:support@vendor.example?subject=TechWriter 2007 for XML Schemas Support Request", OpenedFromHelpMenu("mContactSupportItem"));
		}

		[Fact]
		public void HelpContentsHandsTheManualToTheDesktopOpener()
		{
			Assert.Equal(Path.Combine(Application.StartupPath, "TechWriterXSE.chm"), OpenedFromHelpMenu("mContentsItem"));
		}

		/// <summary>Clicks a Help menu item of MainForm and returns what reached a recording xdg-open, found first on PATH.</summary>
		private static string OpenedFromHelpMenu(string itemName)
		{
			string folder = Path.Combine(Path.GetTempPath(), "tw-opener-" + Guid.NewGuid().ToString("N"));
			string record = Path.Combine(folder, "opened");
			Directory.CreateDirectory(folder);
			// The script writes its first argument to a .part file and then renames it, so the
			// record appears only when complete.
			File.WriteAllText(Path.Combine(folder, "xdg-open"), "#!/bin/sh\nprintf '%s' \"$1\" > \"" + record + ".part\" && mv \"" + record + ".part\" \"" + record + "\"\n");
			// The script must be executable to be run from PATH.
			System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(folder, "xdg-open") + "\"").WaitForExit();
			string path = Environment.GetEnvironmentVariable("PATH");
			// Uses the ':' separator, so this works on Unix-like systems only; prepending puts the
			// script ahead of any real xdg-open.
			Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
			try
			{
				using (MainForm form = new MainForm(null))
				{
					((ToolStripMenuItem)Find<MenuStrip>(form, "mMainMenu").Items["mHelpMenu"]).DropDownItems[itemName].PerformClick();
					// Closes every form left open, including any dialog the click raised.
					foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
						open.Close();
				}
				// The opener may run after the click returns, so this polls up to 100 times at 100
				// ms, about ten seconds; ReadAllText throws if the record never appears.
				for (int wait = 0; wait < 100 && !File.Exists(record); wait++)
					System.Threading.Thread.Sleep(100);
				return File.ReadAllText(record);
			}
			finally
			{
				// Restores PATH and removes the script even when the test fails.
				Environment.SetEnvironmentVariable("PATH", path);
				Directory.Delete(folder, true);
			}
		}
	}
}
