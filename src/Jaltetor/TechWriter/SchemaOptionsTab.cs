/*
 * A WinForms tab of grouped check boxes that switch schema documentation options on or off. Bind
 * ties every box's Checked state to a like-named property of a SchemaProject, so a toggle is
 * written straight into the project. A click on any box then climbs the control tree to the
 * MainForm and asks it to update the project. On resize, every group box widens by half the extra
 * tab width, and the right-hand column shifts by the same amount.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Schema;

namespace Jaltetor.TechWriter
{
	public class SchemaOptionsTab : OptionsTab
	{
		private System.ComponentModel.IContainer components = null;
		private GroupBox mElementOptionBox;
		private CheckBox mIncludeElementComments;
		private GroupBox mAttributeOptionBox;
		private CheckBox mIncludeAttributeComments;
		private GroupBox mSimpleTypeOptionBox;
		private CheckBox mIncludeSimpleTypeComments;
		private GroupBox mComplexTypeOptionBox;
		private CheckBox mIncludeComplexTypeComments;
		private GroupBox mOtherOptionBox;
		private CheckBox mIncludeNamespaceDefinition;
		private CheckBox mIncludeAttributeType;
		private GroupBox mContentModelOptionBox;
		private CheckBox mIncludeContentModelOccurs;
		private CheckBox mIncludeContentModelType;
		private CheckBox mIncludeContentModelComments;
		private CheckBox mIncludeElementType;
		private CheckBox mIncludeSimpleTypeBaseType;
		private CheckBox mIncludeComplexTypeBaseType;
		private CheckBox mIncludeElementEnumerations;
		private CheckBox mIncludeElementRestrictions;
		private CheckBox mIncludeElementDefinition;
		private CheckBox mIncludeSimpleTypeDefinition;
		private CheckBox mIncludeSimpleTypeRestrictions;
		private CheckBox mIncludeSimpleTypeEnumerations;
		private CheckBox mIncludeComplexTypeDefinition;
		private CheckBox mIncludeAttributeDefault;
		private CheckBox mIncludeAttributeRequired;
    private CheckBox mIncludeNamespacePrefix;
    private CheckBox mIncludeContentModelCompositor;
		private CheckBox mIncludeAttributeDefinition;
		private CheckBox mIncludeAttributeRestrictions;
		private CheckBox mIncludeAttributeEnumerations;
		/// <summary>
		/// Baseline sizes taken once in the constructor; the resize handler always works from these
		/// rather than the current sizes, so repeated resizes do not add up.
		/// </summary>
		private int mOriginalTabWidth;
		private int mOriginalBoxWidth;
		private int mOriginalBoxLeft;
		/// <summary>
		/// Result of an "as" cast in Bind, so it is null when the settings object is not a
		/// SchemaProject.
		/// </summary>
		private SchemaProject mProject;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mElementOptionBox = new System.Windows.Forms.GroupBox();
			this.mIncludeElementDefinition = new System.Windows.Forms.CheckBox();
			this.mIncludeElementRestrictions = new System.Windows.Forms.CheckBox();
			this.mIncludeElementEnumerations = new System.Windows.Forms.CheckBox();
			this.mIncludeElementType = new System.Windows.Forms.CheckBox();
			this.mIncludeElementComments = new System.Windows.Forms.CheckBox();
			this.mAttributeOptionBox = new System.Windows.Forms.GroupBox();
			this.mIncludeAttributeDefinition = new System.Windows.Forms.CheckBox();
			this.mIncludeAttributeRestrictions = new System.Windows.Forms.CheckBox();
			this.mIncludeAttributeEnumerations = new System.Windows.Forms.CheckBox();
			this.mIncludeAttributeDefault = new System.Windows.Forms.CheckBox();
			this.mIncludeAttributeRequired = new System.Windows.Forms.CheckBox();
			this.mIncludeAttributeType = new System.Windows.Forms.CheckBox();
			this.mIncludeAttributeComments = new System.Windows.Forms.CheckBox();
			this.mSimpleTypeOptionBox = new System.Windows.Forms.GroupBox();
			this.mIncludeSimpleTypeDefinition = new System.Windows.Forms.CheckBox();
			this.mIncludeSimpleTypeRestrictions = new System.Windows.Forms.CheckBox();
			this.mIncludeSimpleTypeEnumerations = new System.Windows.Forms.CheckBox();
			this.mIncludeSimpleTypeBaseType = new System.Windows.Forms.CheckBox();
			this.mIncludeSimpleTypeComments = new System.Windows.Forms.CheckBox();
			this.mComplexTypeOptionBox = new System.Windows.Forms.GroupBox();
			this.mIncludeComplexTypeDefinition = new System.Windows.Forms.CheckBox();
			this.mIncludeComplexTypeBaseType = new System.Windows.Forms.CheckBox();
			this.mIncludeComplexTypeComments = new System.Windows.Forms.CheckBox();
			this.mOtherOptionBox = new System.Windows.Forms.GroupBox();
			this.mIncludeNamespacePrefix = new System.Windows.Forms.CheckBox();
			this.mIncludeNamespaceDefinition = new System.Windows.Forms.CheckBox();
			this.mContentModelOptionBox = new System.Windows.Forms.GroupBox();
			this.mIncludeContentModelCompositor = new System.Windows.Forms.CheckBox();
			this.mIncludeContentModelOccurs = new System.Windows.Forms.CheckBox();
			this.mIncludeContentModelType = new System.Windows.Forms.CheckBox();
			this.mIncludeContentModelComments = new System.Windows.Forms.CheckBox();
			this.mElementOptionBox.SuspendLayout();
			this.mAttributeOptionBox.SuspendLayout();
			this.mSimpleTypeOptionBox.SuspendLayout();
			this.mComplexTypeOptionBox.SuspendLayout();
			this.mOtherOptionBox.SuspendLayout();
			this.mContentModelOptionBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// mElementOptionBox
			// 
			this.mElementOptionBox.Controls.Add(this.mIncludeElementDefinition);
			this.mElementOptionBox.Controls.Add(this.mIncludeElementRestrictions);
			this.mElementOptionBox.Controls.Add(this.mIncludeElementEnumerations);
			this.mElementOptionBox.Controls.Add(this.mIncludeElementType);
			this.mElementOptionBox.Controls.Add(this.mIncludeElementComments);
			this.mElementOptionBox.Location = new System.Drawing.Point(3, 3);
			this.mElementOptionBox.Name = "mElementOptionBox";
			this.mElementOptionBox.Size = new System.Drawing.Size(306, 135);
			this.mElementOptionBox.TabIndex = 10;
			this.mElementOptionBox.TabStop = false;
			this.mElementOptionBox.Text = "Element Options";
			// 
			// mIncludeElementDefinition
			// 
			this.mIncludeElementDefinition.AutoSize = true;
			this.mIncludeElementDefinition.Location = new System.Drawing.Point(6, 109);
			this.mIncludeElementDefinition.Name = "mIncludeElementDefinition";
			this.mIncludeElementDefinition.Size = new System.Drawing.Size(106, 17);
			this.mIncludeElementDefinition.TabIndex = 5;
			this.mIncludeElementDefinition.Text = "Include definition";
			this.mIncludeElementDefinition.UseVisualStyleBackColor = true;
			this.mIncludeElementDefinition.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mIncludeElementRestrictions
			// 
			this.mIncludeElementRestrictions.AutoSize = true;
			this.mIncludeElementRestrictions.Location = new System.Drawing.Point(6, 86);
			this.mIncludeElementRestrictions.Name = "mIncludeElementRestrictions";
			this.mIncludeElementRestrictions.Size = new System.Drawing.Size(114, 17);
			this.mIncludeElementRestrictions.TabIndex = 4;
			this.mIncludeElementRestrictions.Text = "Include restrictions";
			this.mIncludeElementRestrictions.UseVisualStyleBackColor = true;
			this.mIncludeElementRestrictions.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mIncludeElementEnumerations
			// 
			this.mIncludeElementEnumerations.AutoSize = true;
			this.mIncludeElementEnumerations.Location = new System.Drawing.Point(6, 63);
			this.mIncludeElementEnumerations.Name = "mIncludeElementEnumerations";
			this.mIncludeElementEnumerations.Size = new System.Drawing.Size(127, 17);
			this.mIncludeElementEnumerations.TabIndex = 2;
			this.mIncludeElementEnumerations.Text = "Include enumerations";
			this.mIncludeElementEnumerations.UseVisualStyleBackColor = true;
			this.mIncludeElementEnumerations.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mIncludeElementType
			// 
			this.mIncludeElementType.AutoSize = true;
			this.mIncludeElementType.Location = new System.Drawing.Point(6, 40);
			this.mIncludeElementType.Name = "mIncludeElementType";
			this.mIncludeElementType.Size = new System.Drawing.Size(124, 17);
			this.mIncludeElementType.TabIndex = 3;
			this.mIncludeElementType.Text = "Include element type";
			this.mIncludeElementType.UseVisualStyleBackColor = true;
			this.mIncludeElementType.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mIncludeElementComments
			// 
			this.mIncludeElementComments.AutoSize = true;
			this.mIncludeElementComments.Location = new System.Drawing.Point(6, 17);
			this.mIncludeElementComments.Name = "mIncludeElementComments";
			this.mIncludeElementComments.Size = new System.Drawing.Size(160, 17);
			this.mIncludeElementComments.TabIndex = 1;
			this.mIncludeElementComments.Text = "Include element descriptions";
			this.mIncludeElementComments.UseVisualStyleBackColor = true;
			this.mIncludeElementComments.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mAttributeOptionBox
			// 
			this.mAttributeOptionBox.Controls.Add(this.mIncludeAttributeDefinition);
			this.mAttributeOptionBox.Controls.Add(this.mIncludeAttributeRestrictions);
			this.mAttributeOptionBox.Controls.Add(this.mIncludeAttributeEnumerations);
			this.mAttributeOptionBox.Controls.Add(this.mIncludeAttributeDefault);
			this.mAttributeOptionBox.Controls.Add(this.mIncludeAttributeRequired);
			this.mAttributeOptionBox.Controls.Add(this.mIncludeAttributeType);
			this.mAttributeOptionBox.Controls.Add(this.mIncludeAttributeComments);
			this.mAttributeOptionBox.Location = new System.Drawing.Point(3, 144);
			this.mAttributeOptionBox.Name = "mAttributeOptionBox";
			this.mAttributeOptionBox.Size = new System.Drawing.Size(306, 178);
			this.mAttributeOptionBox.TabIndex = 11;
			this.mAttributeOptionBox.TabStop = false;
			this.mAttributeOptionBox.Text = "Attribute Options";
			// 
			// mIncludeAttributeDefinition
			// 
			this.mIncludeAttributeDefinition.AutoSize = true;
			this.mIncludeAttributeDefinition.Location = new System.Drawing.Point(6, 109);
			this.mIncludeAttributeDefinition.Name = "mIncludeAttributeDefinition";
			this.mIncludeAttributeDefinition.Size = new System.Drawing.Size(106, 17);
			this.mIncludeAttributeDefinition.TabIndex = 11;
			this.mIncludeAttributeDefinition.Text = "Include definition";
			this.mIncludeAttributeDefinition.UseVisualStyleBackColor = true;
			this.mIncludeAttributeDefinition.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mIncludeAttributeRestrictions
			// 
			this.mIncludeAttributeRestrictions.AutoSize = true;
			this.mIncludeAttributeRestrictions.Location = new System.Drawing.Point(6, 86);
			this.mIncludeAttributeRestrictions.Name = "mIncludeAttributeRestrictions";
			this.mIncludeAttributeRestrictions.Size = new System.Drawing.Size(114, 17);
			this.mIncludeAttributeRestrictions.TabIndex = 10;
			this.mIncludeAttributeRestrictions.Text = "Include restrictions";
			this.mIncludeAttributeRestrictions.UseVisualStyleBackColor = true;
			this.mIncludeAttributeRestrictions.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mIncludeAttributeEnumerations
			// 
			this.mIncludeAttributeEnumerations.AutoSize = true;
			this.mIncludeAttributeEnumerations.Location = new System.Drawing.Point(6, 63);
			this.mIncludeAttributeEnumerations.Name = "mIncludeAttributeEnumerations";
			this.mIncludeAttributeEnumerations.Size = new System.Drawing.Size(127, 17);
			this.mIncludeAttributeEnumerations.TabIndex = 9;
			this.mIncludeAttributeEnumerations.Text = "Include enumerations";
			this.mIncludeAttributeEnumerations.UseVisualStyleBackColor = true;
			this.mIncludeAttributeEnumerations.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mIncludeAttributeDefault
			// 
			this.mIncludeAttributeDefault.AutoSize = true;
			this.mIncludeAttributeDefault.Location = new System.Drawing.Point(6, 155);
			this.mIncludeAttributeDefault.Name = "mIncludeAttributeDefault";
			this.mIncludeAttributeDefault.Size = new System.Drawing.Size(125, 17);
			this.mIncludeAttributeDefault.TabIndex = 7;
			this.mIncludeAttributeDefault.Text = "Include default value";
			this.mIncludeAttributeDefault.UseVisualStyleBackColor = true;
			this.mIncludeAttributeDefault.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mIncludeAttributeRequired
			// 
			this.mIncludeAttributeRequired.AutoSize = true;
			this.mIncludeAttributeRequired.Location = new System.Drawing.Point(6, 132);
			this.mIncludeAttributeRequired.Name = "mIncludeAttributeRequired";
			this.mIncludeAttributeRequired.Size = new System.Drawing.Size(194, 17);
			this.mIncludeAttributeRequired.TabIndex = 6;
			this.mIncludeAttributeRequired.Text = "Include whether attribute is required";
			this.mIncludeAttributeRequired.UseVisualStyleBackColor = true;
			this.mIncludeAttributeRequired.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mIncludeAttributeType
			// 
			this.mIncludeAttributeType.AutoSize = true;
			this.mIncludeAttributeType.Location = new System.Drawing.Point(6, 40);
			this.mIncludeAttributeType.Name = "mIncludeAttributeType";
			this.mIncludeAttributeType.Size = new System.Drawing.Size(125, 17);
			this.mIncludeAttributeType.TabIndex = 2;
			this.mIncludeAttributeType.Text = "Include attribute type";
			this.mIncludeAttributeType.UseVisualStyleBackColor = true;
			this.mIncludeAttributeType.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mIncludeAttributeComments
			// 
			this.mIncludeAttributeComments.AutoSize = true;
			this.mIncludeAttributeComments.Location = new System.Drawing.Point(6, 17);
			this.mIncludeAttributeComments.Name = "mIncludeAttributeComments";
			this.mIncludeAttributeComments.Size = new System.Drawing.Size(161, 17);
			this.mIncludeAttributeComments.TabIndex = 1;
			this.mIncludeAttributeComments.Text = "Include attribute descriptions";
			this.mIncludeAttributeComments.UseVisualStyleBackColor = true;
			this.mIncludeAttributeComments.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mSimpleTypeOptionBox
			// 
			this.mSimpleTypeOptionBox.Controls.Add(this.mIncludeSimpleTypeDefinition);
			this.mSimpleTypeOptionBox.Controls.Add(this.mIncludeSimpleTypeRestrictions);
			this.mSimpleTypeOptionBox.Controls.Add(this.mIncludeSimpleTypeEnumerations);
			this.mSimpleTypeOptionBox.Controls.Add(this.mIncludeSimpleTypeBaseType);
			this.mSimpleTypeOptionBox.Controls.Add(this.mIncludeSimpleTypeComments);
			this.mSimpleTypeOptionBox.Location = new System.Drawing.Point(321, 6);
			this.mSimpleTypeOptionBox.Name = "mSimpleTypeOptionBox";
			this.mSimpleTypeOptionBox.Size = new System.Drawing.Size(306, 132);
			this.mSimpleTypeOptionBox.TabIndex = 13;
			this.mSimpleTypeOptionBox.TabStop = false;
			this.mSimpleTypeOptionBox.Text = "Simple Type Options";
			// 
			// mIncludeSimpleTypeDefinition
			// 
			this.mIncludeSimpleTypeDefinition.AutoSize = true;
			this.mIncludeSimpleTypeDefinition.Location = new System.Drawing.Point(6, 109);
			this.mIncludeSimpleTypeDefinition.Name = "mIncludeSimpleTypeDefinition";
			this.mIncludeSimpleTypeDefinition.Size = new System.Drawing.Size(106, 17);
			this.mIncludeSimpleTypeDefinition.TabIndex = 8;
			this.mIncludeSimpleTypeDefinition.Text = "Include definition";
			this.mIncludeSimpleTypeDefinition.UseVisualStyleBackColor = true;
			this.mIncludeSimpleTypeDefinition.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mIncludeSimpleTypeRestrictions
			// 
			this.mIncludeSimpleTypeRestrictions.AutoSize = true;
			this.mIncludeSimpleTypeRestrictions.Location = new System.Drawing.Point(6, 86);
			this.mIncludeSimpleTypeRestrictions.Name = "mIncludeSimpleTypeRestrictions";
			this.mIncludeSimpleTypeRestrictions.Size = new System.Drawing.Size(114, 17);
			this.mIncludeSimpleTypeRestrictions.TabIndex = 7;
			this.mIncludeSimpleTypeRestrictions.Text = "Include restrictions";
			this.mIncludeSimpleTypeRestrictions.UseVisualStyleBackColor = true;
			this.mIncludeSimpleTypeRestrictions.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mIncludeSimpleTypeEnumerations
			// 
			this.mIncludeSimpleTypeEnumerations.AutoSize = true;
			this.mIncludeSimpleTypeEnumerations.Location = new System.Drawing.Point(6, 63);
			this.mIncludeSimpleTypeEnumerations.Name = "mIncludeSimpleTypeEnumerations";
			this.mIncludeSimpleTypeEnumerations.Size = new System.Drawing.Size(127, 17);
			this.mIncludeSimpleTypeEnumerations.TabIndex = 6;
			this.mIncludeSimpleTypeEnumerations.Text = "Include enumerations";
			this.mIncludeSimpleTypeEnumerations.UseVisualStyleBackColor = true;
			this.mIncludeSimpleTypeEnumerations.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mIncludeSimpleTypeBaseType
			// 
			this.mIncludeSimpleTypeBaseType.AutoSize = true;
			this.mIncludeSimpleTypeBaseType.Location = new System.Drawing.Point(6, 40);
			this.mIncludeSimpleTypeBaseType.Name = "mIncludeSimpleTypeBaseType";
			this.mIncludeSimpleTypeBaseType.Size = new System.Drawing.Size(110, 17);
			this.mIncludeSimpleTypeBaseType.TabIndex = 4;
			this.mIncludeSimpleTypeBaseType.Text = "Include base type";
			this.mIncludeSimpleTypeBaseType.UseVisualStyleBackColor = true;
			this.mIncludeSimpleTypeBaseType.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mIncludeSimpleTypeComments
			// 
			this.mIncludeSimpleTypeComments.AutoSize = true;
			this.mIncludeSimpleTypeComments.Location = new System.Drawing.Point(6, 17);
			this.mIncludeSimpleTypeComments.Name = "mIncludeSimpleTypeComments";
			this.mIncludeSimpleTypeComments.Size = new System.Drawing.Size(175, 17);
			this.mIncludeSimpleTypeComments.TabIndex = 1;
			this.mIncludeSimpleTypeComments.Text = "Include simple type descriptions";
			this.mIncludeSimpleTypeComments.UseVisualStyleBackColor = true;
			this.mIncludeSimpleTypeComments.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mComplexTypeOptionBox
			// 
			this.mComplexTypeOptionBox.Controls.Add(this.mIncludeComplexTypeDefinition);
			this.mComplexTypeOptionBox.Controls.Add(this.mIncludeComplexTypeBaseType);
			this.mComplexTypeOptionBox.Controls.Add(this.mIncludeComplexTypeComments);
			this.mComplexTypeOptionBox.Location = new System.Drawing.Point(321, 144);
			this.mComplexTypeOptionBox.Name = "mComplexTypeOptionBox";
			this.mComplexTypeOptionBox.Size = new System.Drawing.Size(306, 90);
			this.mComplexTypeOptionBox.TabIndex = 12;
			this.mComplexTypeOptionBox.TabStop = false;
			this.mComplexTypeOptionBox.Text = "Complex Type Options";
			// 
			// mIncludeComplexTypeDefinition
			// 
			this.mIncludeComplexTypeDefinition.AutoSize = true;
			this.mIncludeComplexTypeDefinition.Location = new System.Drawing.Point(6, 63);
			this.mIncludeComplexTypeDefinition.Name = "mIncludeComplexTypeDefinition";
			this.mIncludeComplexTypeDefinition.Size = new System.Drawing.Size(106, 17);
			this.mIncludeComplexTypeDefinition.TabIndex = 6;
			this.mIncludeComplexTypeDefinition.Text = "Include definition";
			this.mIncludeComplexTypeDefinition.UseVisualStyleBackColor = true;
			this.mIncludeComplexTypeDefinition.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mIncludeComplexTypeBaseType
			// 
			this.mIncludeComplexTypeBaseType.AutoSize = true;
			this.mIncludeComplexTypeBaseType.Location = new System.Drawing.Point(6, 40);
			this.mIncludeComplexTypeBaseType.Name = "mIncludeComplexTypeBaseType";
			this.mIncludeComplexTypeBaseType.Size = new System.Drawing.Size(110, 17);
			this.mIncludeComplexTypeBaseType.TabIndex = 4;
			this.mIncludeComplexTypeBaseType.Text = "Include base type";
			this.mIncludeComplexTypeBaseType.UseVisualStyleBackColor = true;
			this.mIncludeComplexTypeBaseType.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mIncludeComplexTypeComments
			// 
			this.mIncludeComplexTypeComments.AutoSize = true;
			this.mIncludeComplexTypeComments.Location = new System.Drawing.Point(6, 17);
			this.mIncludeComplexTypeComments.Name = "mIncludeComplexTypeComments";
			this.mIncludeComplexTypeComments.Size = new System.Drawing.Size(185, 17);
			this.mIncludeComplexTypeComments.TabIndex = 1;
			this.mIncludeComplexTypeComments.Text = "Include complex type descriptions";
			this.mIncludeComplexTypeComments.UseVisualStyleBackColor = true;
			this.mIncludeComplexTypeComments.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mOtherOptionBox
			// 
			this.mOtherOptionBox.Controls.Add(this.mIncludeNamespacePrefix);
			this.mOtherOptionBox.Controls.Add(this.mIncludeNamespaceDefinition);
			this.mOtherOptionBox.Location = new System.Drawing.Point(3, 328);
			this.mOtherOptionBox.Name = "mOtherOptionBox";
			this.mOtherOptionBox.Size = new System.Drawing.Size(306, 63);
			this.mOtherOptionBox.TabIndex = 14;
			this.mOtherOptionBox.TabStop = false;
			this.mOtherOptionBox.Text = "Other Options";
			// 
			// mIncludeNamespacePrefix
			// 
			this.mIncludeNamespacePrefix.AutoSize = true;
			this.mIncludeNamespacePrefix.Location = new System.Drawing.Point(6, 40);
			this.mIncludeNamespacePrefix.Name = "mIncludeNamespacePrefix";
			this.mIncludeNamespacePrefix.Size = new System.Drawing.Size(158, 17);
			this.mIncludeNamespacePrefix.TabIndex = 1;
			this.mIncludeNamespacePrefix.Text = "Include namespace prefixes";
			this.mIncludeNamespacePrefix.UseVisualStyleBackColor = true;
			this.mIncludeNamespacePrefix.Click += new System.EventHandler(this.OnOptionClick);
			this.mIncludeNamespacePrefix.CheckedChanged += new System.EventHandler(this.mIncludeNamespacePrefix_CheckedChanged);
			// 
			// mIncludeNamespaceDefinition
			// 
			this.mIncludeNamespaceDefinition.AutoSize = true;
			this.mIncludeNamespaceDefinition.Location = new System.Drawing.Point(6, 17);
			this.mIncludeNamespaceDefinition.Name = "mIncludeNamespaceDefinition";
			this.mIncludeNamespaceDefinition.Size = new System.Drawing.Size(169, 17);
			this.mIncludeNamespaceDefinition.TabIndex = 1;
			this.mIncludeNamespaceDefinition.Text = "Include namespace definitions";
			this.mIncludeNamespaceDefinition.UseVisualStyleBackColor = true;
			this.mIncludeNamespaceDefinition.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mContentModelOptionBox
			// 
			this.mContentModelOptionBox.Controls.Add(this.mIncludeContentModelCompositor);
			this.mContentModelOptionBox.Controls.Add(this.mIncludeContentModelOccurs);
			this.mContentModelOptionBox.Controls.Add(this.mIncludeContentModelType);
			this.mContentModelOptionBox.Controls.Add(this.mIncludeContentModelComments);
			this.mContentModelOptionBox.Location = new System.Drawing.Point(321, 240);
			this.mContentModelOptionBox.Name = "mContentModelOptionBox";
			this.mContentModelOptionBox.Size = new System.Drawing.Size(306, 111);
			this.mContentModelOptionBox.TabIndex = 11;
			this.mContentModelOptionBox.TabStop = false;
			this.mContentModelOptionBox.Text = "Content Model Options";
			// 
			// mIncludeContentModelCompositor
			// 
			this.mIncludeContentModelCompositor.AutoSize = true;
			this.mIncludeContentModelCompositor.Location = new System.Drawing.Point(6, 88);
			this.mIncludeContentModelCompositor.Name = "mIncludeContentModelCompositor";
			this.mIncludeContentModelCompositor.Size = new System.Drawing.Size(120, 17);
			this.mIncludeContentModelCompositor.TabIndex = 4;
			this.mIncludeContentModelCompositor.Text = "Include compositors";
			this.mIncludeContentModelCompositor.UseVisualStyleBackColor = true;
			this.mIncludeContentModelCompositor.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mIncludeContentModelOccurs
			// 
			this.mIncludeContentModelOccurs.AutoSize = true;
			this.mIncludeContentModelOccurs.Location = new System.Drawing.Point(6, 63);
			this.mIncludeContentModelOccurs.Name = "mIncludeContentModelOccurs";
			this.mIncludeContentModelOccurs.Size = new System.Drawing.Size(123, 17);
			this.mIncludeContentModelOccurs.TabIndex = 3;
			this.mIncludeContentModelOccurs.Text = "Include occurrences";
			this.mIncludeContentModelOccurs.UseVisualStyleBackColor = true;
			this.mIncludeContentModelOccurs.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mIncludeContentModelType
			// 
			this.mIncludeContentModelType.AutoSize = true;
			this.mIncludeContentModelType.Location = new System.Drawing.Point(6, 40);
			this.mIncludeContentModelType.Name = "mIncludeContentModelType";
			this.mIncludeContentModelType.Size = new System.Drawing.Size(123, 17);
			this.mIncludeContentModelType.TabIndex = 2;
			this.mIncludeContentModelType.Text = "Include content type";
			this.mIncludeContentModelType.UseVisualStyleBackColor = true;
			this.mIncludeContentModelType.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mIncludeContentModelComments
			// 
			this.mIncludeContentModelComments.AutoSize = true;
			this.mIncludeContentModelComments.Location = new System.Drawing.Point(6, 17);
			this.mIncludeContentModelComments.Name = "mIncludeContentModelComments";
			this.mIncludeContentModelComments.Size = new System.Drawing.Size(159, 17);
			this.mIncludeContentModelComments.TabIndex = 1;
			this.mIncludeContentModelComments.Text = "Include content descriptions";
			this.mIncludeContentModelComments.UseVisualStyleBackColor = true;
			this.mIncludeContentModelComments.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// SchemaOptionsTab
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mContentModelOptionBox);
			this.Controls.Add(this.mOtherOptionBox);
			this.Controls.Add(this.mSimpleTypeOptionBox);
			this.Controls.Add(this.mAttributeOptionBox);
			this.Controls.Add(this.mComplexTypeOptionBox);
			this.Controls.Add(this.mElementOptionBox);
			this.Name = "SchemaOptionsTab";
			this.Size = new System.Drawing.Size(630, 399);
			this.Resize += new System.EventHandler(this.OptionsTab_Resize);
			this.mElementOptionBox.ResumeLayout(false);
			this.mElementOptionBox.PerformLayout();
			this.mAttributeOptionBox.ResumeLayout(false);
			this.mAttributeOptionBox.PerformLayout();
			this.mSimpleTypeOptionBox.ResumeLayout(false);
			this.mSimpleTypeOptionBox.PerformLayout();
			this.mComplexTypeOptionBox.ResumeLayout(false);
			this.mComplexTypeOptionBox.PerformLayout();
			this.mOtherOptionBox.ResumeLayout(false);
			this.mOtherOptionBox.PerformLayout();
			this.mContentModelOptionBox.ResumeLayout(false);
			this.mContentModelOptionBox.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The baselines must be read after InitializeComponent, so they hold the designer sizes
		/// after font scaling; until then they stay zero, which the resize handler uses to ignore
		/// early events.
		/// </summary>
		public SchemaOptionsTab()
		{
			InitializeComponent();
			mOriginalTabWidth = this.Width;
			mOriginalBoxWidth = mElementOptionBox.Width;
			mOriginalBoxLeft = mSimpleTypeOptionBox.Left;
		}

		private void OptionsTab_Resize(object sender, EventArgs e)
		{
			// Font scaling inside InitializeComponent resizes the control before the originals are taken.
			if (mOriginalTabWidth == 0)
				return;
			// Example: widening the tab from 630 to 730 gives xOffset 100, so each box becomes 306
			// + 50 = 356 wide and the right column moves from 321 to 371, keeping the 12-pixel gap
			// after the left column, which ends at 3 + 356 = 359. Integer division drops an odd
			// pixel, and shrinking gives a negative offset.
			int xOffset = this.Width - mOriginalTabWidth;
			mOtherOptionBox.Width = mOriginalBoxWidth + (xOffset / 2);
			mElementOptionBox.Width = mOriginalBoxWidth + (xOffset / 2);
			mContentModelOptionBox.Width = mOriginalBoxWidth + (xOffset / 2);
			mComplexTypeOptionBox.Width = mOriginalBoxWidth + (xOffset / 2);
			mSimpleTypeOptionBox.Width = mOriginalBoxWidth + (xOffset / 2);
			mAttributeOptionBox.Width = mOriginalBoxWidth + (xOffset / 2);

			// Only the right-column boxes move; the left column stays anchored at its designer
			// position.
			mContentModelOptionBox.Left = mOriginalBoxLeft + (xOffset / 2);
			mComplexTypeOptionBox.Left = mOriginalBoxLeft + (xOffset / 2);
			mSimpleTypeOptionBox.Left = mOriginalBoxLeft + (xOffset / 2);
		}

		/// <summary>
		/// Each binding uses OnPropertyChanged, so the project property changes as soon as Checked
		/// does. CheckBox toggles Checked before raising Click, so the project already holds the
		/// new value when OnOptionClick runs.
		/// </summary>
		public override void Bind(ISettings project)
		{
			mProject = project as SchemaProject;

			BindField(mIncludeNamespaceDefinition, "Checked", mProject, "IncludeNamespaceDefinition");
			BindField(mIncludeNamespacePrefix, "Checked", mProject, "IncludeNamespacePrefix");
			
			BindField(mIncludeElementComments, "Checked", mProject, "IncludeElementComments");
			BindField(mIncludeElementType, "Checked", mProject, "IncludeElementType");
			BindField(mIncludeElementEnumerations, "Checked", mProject, "IncludeElementEnumerations");
			BindField(mIncludeElementDefinition, "Checked", mProject, "IncludeElementDefinition");
			BindField(mIncludeElementRestrictions, "Checked", mProject, "IncludeElementRestrictions");

			BindField(mIncludeContentModelComments, "Checked", mProject, "IncludeContentModelComments");
			BindField(mIncludeContentModelType, "Checked", mProject, "IncludeContentModelType");
			BindField(mIncludeContentModelOccurs, "Checked", mProject, "IncludeContentModelOccurs");
			BindField(mIncludeContentModelCompositor, "Checked", mProject, "IncludeContentModelCompositor");
			
			BindField(mIncludeComplexTypeComments, "Checked", mProject, "IncludeComplexTypeComments");
			BindField(mIncludeComplexTypeBaseType, "Checked", mProject, "IncludeComplexTypeBaseType");
			BindField(mIncludeComplexTypeDefinition, "Checked", mProject, "IncludeComplexTypeDefinition");

			BindField(mIncludeSimpleTypeComments, "Checked", mProject, "IncludeSimpleTypeComments");
			BindField(mIncludeSimpleTypeBaseType, "Checked", mProject, "IncludeSimpleTypeBaseType");
			BindField(mIncludeSimpleTypeEnumerations, "Checked", mProject, "IncludeSimpleTypeEnumerations");
			BindField(mIncludeSimpleTypeDefinition, "Checked", mProject, "IncludeSimpleTypeDefinition");
			BindField(mIncludeSimpleTypeRestrictions, "Checked", mProject, "IncludeSimpleTypeRestrictions");

			BindField(mIncludeAttributeComments, "Checked", mProject, "IncludeAttributeComments");
			BindField(mIncludeAttributeType, "Checked", mProject, "IncludeAttributeType");
			BindField(mIncludeAttributeDefault, "Checked", mProject, "IncludeAttributeDefault");
			BindField(mIncludeAttributeRequired, "Checked", mProject, "IncludeAttributeRequired");
			BindField(mIncludeAttributeEnumerations, "Checked", mProject, "IncludeAttributeEnumerations");
			BindField(mIncludeAttributeDefinition, "Checked", mProject, "IncludeAttributeDefinition");
			BindField(mIncludeAttributeRestrictions, "Checked", mProject, "IncludeAttributeRestrictions");
		}

		/// <summary>
		/// Clearing first lets Bind be called again for another project; adding a second binding
		/// for the same control property would otherwise throw.
		/// </summary>
		void BindField(Control control, string property, object source, string member)
		{
			control.DataBindings.Clear();
			control.DataBindings.Add(property, source, member, false,
							DataSourceUpdateMode.OnPropertyChanged);
		}

		private void mIncludeEnumerations_CheckedChanged(object sender, EventArgs e)
		{
      mIncludeNamespacePrefix.Enabled = mIncludeElementEnumerations.Checked;
		}

    private void OnOptionClick(object sender, EventArgs e)
    {
      UpdateProject();
    }

    /// <summary>
    /// Walks Parent links until it reaches a control whose exact runtime type is MainForm, so a
    /// subclass of MainForm would not stop the loop.
    /// </summary>
    private void UpdateProject()
    {
      Control top = this.Parent;
      while (top.GetType() != typeof(MainForm))
      {
        top = top.Parent;
      }
      ((MainForm)top).UpdateProject();
    }

    private void mIncludeNamespacePrefix_CheckedChanged(object sender, EventArgs e)
    {
    }
  }
}
