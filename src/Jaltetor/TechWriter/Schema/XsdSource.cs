/*
 * Reads an XML Schema file and its imported and redefined files into the shared lists of a schema
 * source: elements, attributes, complex types, simple types and namespaces. Load(ISettings) loads
 * the root file as a DOM and then calls Load(reader, flatten). That method compiles the schema and
 * walks the import graph twice: once to merge namespace prefixes, once to collect every reachable
 * schema by path. It then builds model objects through LoadSchema, LoadElement, LoadComplexType,
 * LoadSimpleType, LoadAttribute and LoadCompositor. Those builders share per-load lookup maps that
 * are released when loading ends, and GetDependencies later reports each imported file as its own
 * source.
 */
using Jaltetor.TechWriter.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;

namespace Jaltetor.TechWriter.Schema
{
    public class XsdSource : SchemaSource
    {
        /// <summary>
        /// Maps namespace URI to prefix. Load and LoadImports add to it, and FindNamespacePrefix
        /// reads it to build "prefix:name" strings.
        /// </summary>
        private Dictionary<string, string> mPrefixes;
        /// <summary>
        /// Maps prefix to the namespace entry already placed in Namespaces, so that each prefix is
        /// listed once and only namespaces that some name actually used appear.
        /// </summary>
        private Dictionary<string, SchemaNamespace> mUsedNamespaces;

        /// <summary>
        /// Maps a schema file path to its loaded DOM, which LoadDefinition searches for the raw XML
        /// of a declaration. It is created once here and cleared around each load.
        /// </summary>
        private Dictionary<string, XmlNode> mSchemaDocs;
        /// <summary>
        /// Binds the "xs" prefix used in LoadDefinition's XPath queries to the XML Schema
        /// namespace.
        /// </summary>
        private XmlNamespaceManager mNsMgr;
        /// <summary>
        /// Maps a file path to its compiled schema. LoadImports and LoadSchemas both fill it as a
        /// visited set against cycles, so Load clears it between passes.
        /// </summary>
        private Dictionary<string, XmlSchema> mVisitedSchema;
        /// <summary>
        /// Used as a set of anonymous simple type names already added to SimpleTypes; the values
        /// are always null.
        /// </summary>
        private Dictionary<string, string> mSimpleAnonymous;

        /// <summary>
        /// Name-keyed caches of built items, live only during Load(reader, flatten). LoadElement
        /// and LoadAttribute return a cached instance when the name repeats, and LoadSchema skips
        /// globals already built.
        /// </summary>
        private Dictionary<string, SchemaElement> mElementLookup;
        private Dictionary<string, SchemaAttribute> mAttributeLookup;
        private Dictionary<string, SchemaComplexType> mComplexLookup;
        private Dictionary<string, SchemaSimpleType> mSimpleLookup;
        /// <summary>
        /// Attribute groups by qualified name, gathered from every visited file so that
        /// LoadAttributes can expand a group reference declared in another file.
        /// </summary>
        private Dictionary<string, XmlSchemaAttributeGroup> mAttributeGroups;
        /// <summary>
        /// Maps each visited file path to its target namespace. It stays null until a load
        /// finishes, and GetDependencies refuses to run before then.
        /// </summary>
        private Dictionary<string, string> mDependencies;

        /// <summary>
        /// Only the DOM map is created here; every other map is created by Load(reader, flatten) on
        /// each call.
        /// </summary>
        public XsdSource()
        {
            mSchemaDocs = new Dictionary<string, XmlNode>();
        }




        public override string SourceType
        {
            get
            {
                return "Xsd";
            }
        }

        /// <summary>
        /// Loads SchemaPath as both a DOM (for declaration text) and a reader (for the schema),
        /// then runs the shared loader without flattening. Any failure inside the try is rethrown
        /// as a DataException carrying only the original message.
        /// </summary>
        public override void Load(ISettings project)
        {
            if (project == null)
                throw new ArgumentNullException("project");

            if (SchemaPath == null)
                throw new InvalidOperationException("SchemaPath property not set.");

            // This cast runs before the try block, so an ISettings that is not a SchemaProject
            // throws InvalidCastException directly rather than a DataException.
            mPrefixes = ((SchemaProject)project).Prefixes;
            XmlTextReader reader = null;

            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, loading the DOM does not fetch external DTDs or entities.
                doc.XmlResolver = null;
                doc.Load(SchemaPath);

                reader = new XmlTextReader(SchemaPath);
                reader.XmlResolver = null;

                // Only the root file's DOM is registered, so LoadDefinition finds declaration XML
                // for that file directly and falls back to scanning this one document for names
                // from other files.
                mSchemaDocs.Clear();
                mSchemaDocs.Add(SchemaPath, doc);

                Load(reader, false);

                // The DOM is dropped after loading, since Definition strings have already been
                // copied into the model.
                mSchemaDocs.Clear();
            }

            catch (Exception e)
            {
                throw new DataException(e.Message);
            }

            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// Builds the model from a reader positioned at or before the root schema element.
        /// mPrefixes must already be set and SchemaPath must name the same file, because the schema
        /// is compiled from a second reader opened on SchemaPath. With flatten, components of every
        /// visited file go into the lists; otherwise only the root schema's do. Status stays
        /// "Offline" unless the whole load succeeds.
        /// </summary>
        public void Load(XmlTextReader reader, bool flatten)
        {
            XmlReader schemaReader = null;

            Status = "Offline";
            try
            {

                // Each call starts with empty caches so nothing from an earlier load is reused by
                // name.
                mAttributeGroups = new Dictionary<string, XmlSchemaAttributeGroup>();
                mSimpleAnonymous = new Dictionary<string, string>();

                mElementLookup = new Dictionary<string, SchemaElement>();
                mAttributeLookup = new Dictionary<string, SchemaAttribute>();
                mSimpleLookup = new Dictionary<string, SchemaSimpleType>();
                mComplexLookup = new Dictionary<string, SchemaComplexType>();

                mVisitedSchema = new Dictionary<string, XmlSchema>();

                mNsMgr = new XmlNamespaceManager(new NameTable());
                mNsMgr.AddNamespace("xs", "http://www.w3.org/2001/XMLSchema");
                

                // Advances to the root element so that its own namespace declarations can be read
                // before XmlSchema.Read consumes the reader.
                while (reader.NodeType != XmlNodeType.Element)
                    reader.Read();

                // Each namespace declared on the root that has no prefix yet is registered. If the
                // root's alias is already taken by another URI, a numeric suffix is added instead.
                IDictionary<string, string> localNamespaces = reader.GetNamespacesInScope(XmlNamespaceScope.Local);

                foreach (string alias in localNamespaces.Keys)
                {
                    string uri = localNamespaces[alias];

                    if (!mPrefixes.ContainsKey(uri))
                    {
                        if (!mPrefixes.ContainsValue(alias))
                            mPrefixes.Add(uri, alias);

                        else
                        {
                            // Suffixes start at 2 and count up until free. For example, if "tns"
                            // and "tns2" already map to other URIs, the new URI gets "tns3".
                            int c = 2;
                            while (mPrefixes.ContainsValue(alias + c.ToString()))
                                c++;

                            mPrefixes.Add(uri, alias + c.ToString());
                        }

                    }
                }

                // Ensures that names in the XML namespace (such as attributes like xml:lang) get
                // the "xml" prefix even when no file declares it. The traversals skip imports of
                // that namespace.
                if (!mPrefixes.ContainsKey("http://www.w3.org/XML/1998/namespace"))
                    mPrefixes.Add("http://www.w3.org/XML/1998/namespace", "xml");

                // The schema read here is used only for its TargetNamespace when the file is added
                // to a schema set.
                XmlSchema schema = XmlSchema.Read(reader, null);
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.ProhibitDtd = false;
                settings.XmlResolver = null;
                schemaReader = XmlReader.Create(SchemaPath, settings);

                XmlSchemaSet schemaSet = new XmlSchemaSet();
                schemaSet.Add(schema.TargetNamespace, schemaReader);
                // Compilation fills the post-compile data the builders rely on, such as
                // ElementSchemaType, AttributeUses, ContentTypeParticle and the Schema of each
                // import.
                schemaSet.Compile();
                schemaReader.Close();

                // Only one file was added to the set, so the first compiled schema is taken as the
                // root and replaces the uncompiled one.
                foreach (XmlSchema compiledSchema in schemaSet.Schemas())
                {
                    schema = compiledSchema;
                    break;
                }

                // This first walk only merges prefixes from imported and redefined files, so that
                // names built later find their prefixes.
                LoadImports(schema, SchemaPath);

                // Namespaces is rebuilt from scratch; FindNamespacePrefix re-adds each namespace
                // the first time a name uses it.
                Namespaces.Clear();
                mUsedNamespaces = new Dictionary<string, SchemaNamespace>();

                Attributes.Clear();
                Elements.Clear();
                ComplexTypes.Clear();
                SimpleTypes.Clear();

                StringBuilder sb = new StringBuilder();

                // Top-level annotations of the root are joined with "\n". LoadSchema only falls
                // back to another annotation when this produces an empty string.
                foreach (XmlSchemaObject o in schema.Items)
                {
                    XmlSchemaAnnotation annotation = o as XmlSchemaAnnotation;

                    if (annotation != null)
                    {
                        if (sb.Length > 0)
                            sb.Append("\n");

                        sb.Append(LoadDescription(annotation));
                    }
                }

                Description = sb.ToString();

                mVisitedSchema.Clear();
                // FindNamespacePrefix registers the target namespace as a side effect.
                // TargetNamespace is set only when that registration happened, which excludes an
                // empty target namespace and a URI with no known prefix.
                string targetPrefix = FindNamespacePrefix(schema.TargetNamespace);
                if (mUsedNamespaces.ContainsKey(targetPrefix))
                {
                    TargetNamespace = mUsedNamespaces[targetPrefix];

                    // A blank Name defaults to the target namespace's prefix, for example "tns".
                    if ((Name == null) || (Name.Trim().Length == 0))
                        Name = TargetNamespace.Prefix;
                }

                mVisitedSchema.Clear();
                // This second walk collects every reachable schema under its path, starting with
                // the root under SchemaPath itself.
                LoadSchemas(schema, SchemaPath);

                // Groups are registered from all files before any attributes are built. Group
                // names must be unique across the visited files, since a repeated name makes Add
                // throw and the load fails.
                foreach (XmlSchema s in mVisitedSchema.Values)
                {
                    foreach (XmlSchemaAttributeGroup g in s.AttributeGroups.Values)
                    {
                        string fullName = GetQualifiedName(g.QualifiedName);
                        mAttributeGroups.Add(fullName, g);
                    }
                        
                }

                // Flattened loading runs LoadSchema on every visited file, relying on the lookups
                // to skip names already built. Otherwise imported components appear only where the
                // root's own declarations reach them.
                if (flatten)
                {
                    foreach (XmlSchema s in mVisitedSchema.Values)
                        LoadSchema(s);
                }

                else
                    LoadSchema(schema);

                // Dependencies must be captured from mVisitedSchema before it is cleared below.
                // The root's own path is included here and filtered out later by GetDependencies.
                mDependencies = new Dictionary<string, string>();
                
                foreach (string path in mVisitedSchema.Keys)
                {
                    XmlSchema xs = mVisitedSchema[path];
                    mDependencies.Add(path, xs.TargetNamespace);
                }

                mVisitedSchema.Clear();

                // Sorting happens once, after all builders have appended, including local elements
                // and anonymous simple types added during nested loading.
                Elements.Sort();
                Attributes.Sort();
                ComplexTypes.Sort();
                SimpleTypes.Sort();

                // Nulling the lookups means LoadSchema, LoadElement and LoadAttribute can only run
                // inside a load.
                mElementLookup.Clear();
                mElementLookup = null;

                mAttributeLookup.Clear();
                mAttributeLookup = null;

                mSimpleLookup.Clear();
                mSimpleLookup = null;

                mComplexLookup.Clear();
                mComplexLookup = null;

                mSimpleAnonymous.Clear();
                mSimpleAnonymous = null;


                // Reached only when every step above succeeded; any exception leaves Status at
                // "Offline".
                Status = "Connected";

            }


            catch (Exception e)
            {
                // Every failure in loading, compiling or building surfaces as a DataException with
                // only the message of the original exception.
                throw new DataException(e.Message);
            }

            finally
            {
                if (schemaReader != null)
                    schemaReader.Close();
            }
        }

        /// <summary>
        /// The components of one compiled schema are added to the public lists, skipping names
        /// already built. A description is taken only while Load found none in the root schema's
        /// annotations, so with flatten the first file loaded that has one gives it.
        /// </summary>
        private void LoadSchema(XmlSchema schema)
        {
            foreach (XmlSchemaObject o in schema.Items)
            {
                XmlSchemaAnnotation annotation = o as XmlSchemaAnnotation;
                if (annotation != null && Description.Length == 0)
                {
                    Description = LoadDescription(annotation);
                    break;
                }
            }

            foreach (XmlSchemaAttributeGroup g in schema.AttributeGroups.Values)
            {
                string name = GetQualifiedName(g.QualifiedName);

                if (!mAttributeGroups.ContainsKey(name))
                    mAttributeGroups.Add(name, g);
            }

            foreach (XmlSchemaAttribute attribute in schema.Attributes.Values)
            {
                // LoadAttribute adds the new entry to mAttributeLookup itself, so a global already
                // built as a group member or an earlier file's global is not added twice.
                if (!mAttributeLookup.ContainsKey(GetQualifiedName(attribute.QualifiedName)))
                {
                    Attributes.Add(LoadAttribute(attribute, null, null, null, ""));
                }
                    
            }

            foreach (XmlSchemaObject o in schema.SchemaTypes.Values)
            {
                XmlSchemaComplexType complexType = o as XmlSchemaComplexType;
                SchemaComplexType ct;

                // The check uses the qualified name while the entry is stored under ct.Name, so
                // those two strings must agree for repeated types to be skipped in flattened
                // loads.
                if ((complexType != null) && (!mComplexLookup.ContainsKey(GetQualifiedName(complexType.QualifiedName))))
                {
                    ct = LoadComplexType(complexType);
                    ComplexTypes.Add(ct);
                    mComplexLookup.Add(ct.Name, ct);
                }


                XmlSchemaSimpleType simpleType = o as XmlSchemaSimpleType;
                SchemaSimpleType st;

                // A schema type is either complex or simple, so at most one of the two branches
                // builds something for each entry.
                if ((simpleType != null) && (!mSimpleLookup.ContainsKey(GetQualifiedName(simpleType.QualifiedName))))
                {
                    st = LoadSimpleType(simpleType);
                    SimpleTypes.Add(st);
                    mSimpleLookup.Add(st.Name, st);
                }

            }

            foreach (XmlSchemaElement e in schema.Elements.Values)
            {
                if (!mElementLookup.ContainsKey(GetQualifiedName(e.QualifiedName)))
                {
                    Elements.Add(LoadElement(e, null, null, ""));
                }
            }
        }


        /// <summary>
        /// Turns each imported or redefined file recorded by the last load into an unloaded
        /// XsdSource, named and namespaced by the prefix of that file's target namespace. Because
        /// FindNamespacePrefix still uses the last load's maps, calling this can add entries to
        /// Namespaces.
        /// </summary>
        public override List<Source> GetDependencies()
        {
            if (mDependencies == null)
                throw new InvalidOperationException("Load not yet called.");

            List<Source> depends = new List<Source>();

            foreach (string path in mDependencies.Keys)
            {
                // The root was recorded under SchemaPath exactly as given, so this comparison
                // excludes it; imported files are recorded under full paths.
                if (path != SchemaPath)
                {
                    SchemaSource src = new XsdSource();

                    // The name is the mapped prefix, or the URI itself when no prefix is known, or
                    // "" for a file with no target namespace.
                    src.Name = FindNamespacePrefix(mDependencies[path]);
                    src.SchemaPath = path;
                    src.TargetNamespace = new SchemaNamespace();
                    src.TargetNamespace.Namespace = mDependencies[path];
                    src.TargetNamespace.Prefix = src.Name;

                    depends.Add(src);
                }
            }

            return depends;
        }

        /// <summary>
        /// Records this schema under its path, then recurses depth-first into each import and
        /// redefine whose compiled Schema is present. Already visited paths are not entered again,
        /// so circular imports end.
        /// </summary>
        private void LoadSchemas(XmlSchema schema, string schemaPath)
        {
            mVisitedSchema.Add(schemaPath, schema);

            // The Includes collection can also hold xs:include entries; they match neither cast
            // below and are skipped.
            foreach (XmlSchemaObject o in schema.Includes)
            {
                string newPath = null;

                XmlSchemaImport import = o as XmlSchemaImport;
                if (import != null)
                {
                    // Imports that compilation did not load, and imports of the XML namespace, are
                    // ignored.
                    if ((import.Schema == null) || (import.Schema.TargetNamespace == "http://www.w3.org/XML/1998/namespace"))
                        continue;

                    if (import.SchemaLocation.StartsWith("http://"))
                        newPath = import.SchemaLocation;

                    else
                    {
                        newPath = Path.GetDirectoryName(schemaPath) + @"\" + import.SchemaLocation;

                        FileInfo fi = new FileInfo(newPath);
                        newPath = fi.FullName;
                    }

                    // A path already in the map is not entered again. Setting newPath to null has
                    // no later effect in this method.
                    if (mVisitedSchema.ContainsKey(newPath))
                        newPath = null;

                    else
                        LoadSchemas(import.Schema, newPath);
                }

                XmlSchemaRedefine redefine = o as XmlSchemaRedefine;
                if (redefine != null)
                {
                    if ((redefine.Schema == null) || (redefine.Schema.TargetNamespace == "http://www.w3.org/XML/1998/namespace"))
                        continue;

                    if (redefine.SchemaLocation.StartsWith("http://"))
                        newPath = redefine.SchemaLocation;

                    else
                    {
                        newPath = Path.GetDirectoryName(schemaPath) + @"\" + redefine.SchemaLocation;
                        
                        FileInfo fi = new FileInfo(newPath);
                        newPath = fi.FullName;
                    }

                    if (mVisitedSchema.ContainsKey(newPath))
                        newPath = null;

                    else
                    {
                        LoadSchemas(redefine.Schema, newPath);
                    }
                }
            }
        }

        /// <summary>
        /// Walks the same import and redefine graph as LoadSchemas. For each newly reached file it
        /// reopens the file and merges the namespace declarations on its root element into
        /// mPrefixes. Unlike Load, a URI already mapped is left alone and a taken alias is not
        /// renamed.
        /// </summary>
        private void LoadImports(XmlSchema schema, string schemaPath)
        {
            XmlTextReader r = null;

            // Add throws if this path is already present, so callers must clear mVisitedSchema
            // before starting a walk.
            mVisitedSchema.Add(schemaPath, schema);

            foreach (XmlSchemaObject o in schema.Includes)
            {
                string newPath = null;

                XmlSchemaImport import = o as XmlSchemaImport;
                if (import != null)
                {
                    if ((import.Schema == null) || (import.Schema.TargetNamespace == "http://www.w3.org/XML/1998/namespace"))
                        continue;

                    if (import.SchemaLocation.StartsWith("http://"))
                        newPath = import.SchemaLocation;

                    else
                    {
                        newPath = Path.GetDirectoryName(schemaPath) + @"\" + import.SchemaLocation;

                        FileInfo fi = new FileInfo(newPath);
                        newPath = fi.FullName;
                    }

                    if (mVisitedSchema.ContainsKey(newPath))
                        newPath = null;

                    else
                        LoadImports(import.Schema, newPath);
                }

                XmlSchemaRedefine redefine = o as XmlSchemaRedefine;
                if (redefine != null)
                {
                    if ((redefine.Schema == null) || (redefine.Schema.TargetNamespace == "http://www.w3.org/XML/1998/namespace"))
                        continue;

                    if (redefine.SchemaLocation.StartsWith("http://"))
                        newPath = redefine.SchemaLocation;

                    else
                    {
                        newPath = Path.GetDirectoryName(schemaPath) + @"\" + redefine.SchemaLocation;
                        
                        FileInfo fi = new FileInfo(newPath);
                        newPath = fi.FullName;
                    }

                    if (mVisitedSchema.ContainsKey(newPath))
                        newPath = null;

                    else
                        LoadImports(redefine.Schema, newPath);
                }

                // newPath is non-null only for a file reached for the first time. Its recursive
                // call ran first, so its own imports' prefixes are merged before its own. Because
                // existing URIs are never overwritten, the deeper file's alias wins.
                if (newPath != null)
                {
                    r = new XmlTextReader(newPath);
                    r.ProhibitDtd = false;
                    r.XmlResolver = null;
                    while (r.NodeType != XmlNodeType.Element)
                        r.Read();

                    IDictionary<string, string> localNamespaces = r.GetNamespacesInScope(XmlNamespaceScope.Local);
                    r.Close();

                    foreach (string alias in localNamespaces.Keys)
                    {
                        string uri = localNamespaces[alias];
                        
                        // Only the root element's local declarations are read, and the reader is
                        // closed before merging.
                        if (!mPrefixes.ContainsKey(uri))
                            mPrefixes.Add(uri, alias);
                    }
                }


            }
        }

        /// <summary>
        /// Returns the prefix for a namespace URI and records the namespace in Namespaces on first
        /// use. An empty or null URI gives "". A URI with no prefix mapping is returned unchanged,
        /// so names in it become "uri:name".
        /// </summary>
        private string FindNamespacePrefix(string uri)
        {
            if ((uri == null) || (uri.Length == 0))
                return "";

            if (!mPrefixes.ContainsKey(uri))
                return uri;

            string prefix = mPrefixes[uri];

            // Namespaces are keyed by prefix, so two URIs mapped to the same prefix would share
            // the first entry.
            if (!mUsedNamespaces.ContainsKey(prefix))
            {
                SchemaNamespace n = new SchemaNamespace();
                n.Namespace = uri;
                n.Prefix = prefix;

                Namespaces.Add(n);
                mUsedNamespaces.Add(prefix, n);
            }

            return prefix;
        }

        /// <summary>
        /// Converts a compiled content particle (sequence, choice or all) into a SchemaCompositor,
        /// recursing into nested groups. It returns null for the library's empty particle and
        /// throws for any other kind of particle. The parent name, type and path are passed on to
        /// every element built inside.
        /// </summary>
        private SchemaCompositor LoadCompositor(XmlSchemaParticle contentModel, string parentName, string parentType, string elementPath)
        {
            XmlSchemaObjectCollection items = null;

            SchemaCompositor c = new SchemaCompositor();
            c.MinOccurs = Convert.ToInt32(contentModel.MinOccurs);
            // Unbounded maxOccurs is stored as Decimal.MaxValue and is mapped to Int32.MaxValue;
            // any other value is converted directly, for example 5 stays 5.
            c.MaxOccurs = contentModel.MaxOccurs == Decimal.MaxValue ? Int32.MaxValue : Convert.ToInt32(contentModel.MaxOccurs);

            XmlSchemaSequence seq = contentModel as XmlSchemaSequence;
            if (seq != null)
            {
                c.CompositorType = SchemaCompositorType.Sequence;
                items = seq.Items;
            }

            XmlSchemaChoice choice = contentModel as XmlSchemaChoice;
            if (choice != null)
            {
                c.CompositorType = SchemaCompositorType.Choice;
                items = choice.Items;
            }

            XmlSchemaAll all = contentModel as XmlSchemaAll;
            if (all != null)
            {
                c.CompositorType = SchemaCompositorType.All;
                items = all.Items;
            }

            if (items != null)
            {
                foreach (XmlSchemaObject o in items)
                {
                    // Items of a compositor are all particles, so the cast holds for sequence,
                    // choice and all content.
                    XmlSchemaParticle particle = (XmlSchemaParticle)o;

                    XmlSchemaElement element = particle as XmlSchemaElement;
                    if (element != null)
                    {
                        SchemaElement e = null;
                        // Inside a complex type, an element whose grandparent object is a named
                        // schema type is attributed to that type's qualified name rather than to
                        // parentName. This gives the declaring type when a content particle holds
                        // pieces from more than one type.
                        if ((parentType == ComplexTypeItems) && (particle.Parent != null) && (particle.Parent.Parent != null) && (particle.Parent.Parent is XmlSchemaType) && (((XmlSchemaType)particle.Parent.Parent).Name != null))
                        {
                            string typeName = GetQualifiedName(((XmlSchemaType)particle.Parent.Parent).QualifiedName);
                            e = LoadElement(element, typeName, parentType, elementPath);
                        }

                        else
                        {
                            e = LoadElement(element, parentName, parentType, elementPath);
                        }

                        // LoadElement can return an instance already cached under the same name,
                        // so the occurrence counts from this particle are set on the object
                        // ToReference returns.
                        e = e.ToReference();
                        e.MaxOccurs = element.MaxOccurs == Decimal.MaxValue ? Int32.MaxValue : Convert.ToInt32(element.MaxOccurs);
                        e.MinOccurs = Convert.ToInt32(element.MinOccurs);
                        c.Particles.Add(e);
                    }

                    else
                    {
                        // Wildcards keep only their namespace constraint and occurrence counts.
                        XmlSchemaAny any = particle as XmlSchemaAny;
                        if (any != null)
                        {
                            SchemaAny a = new SchemaAny();
                            a.Namespace = any.Namespace;
                            a.MaxOccurs = any.MaxOccurs == Decimal.MaxValue ? Int32.MaxValue : Convert.ToInt32(any.MaxOccurs);
                            a.MinOccurs = Convert.ToInt32(any.MinOccurs);
                            c.Particles.Add(a);
    
            }

                        else
                        {
                            // Any other particle is treated as a nested compositor with the same
                            // parent context.
                            c.Particles.Add(LoadCompositor(particle, parentName, parentType, elementPath));
                        }
                    }
                }
            }

            else
            {
                // Items is null only when the particle was none of the three compositors. The
                // library's empty particle is recognized by its type name and means no content;
                // anything else stops the load.
                c = null;

                if (contentModel.ToString() != "System.Xml.Schema.XmlSchemaParticle+EmptyParticle")
                {
                    throw new InvalidOperationException("Unknown compositor: " + contentModel.ToString());
                }
            }

            // Choice alternatives are sorted, while sequence order is kept because it is
            // significant.
            if ((c != null) && (c.CompositorType == SchemaCompositorType.Choice))
                c.Particles.Sort();

            return c;
        }

        /// <summary>
        /// Appends references to the attributes in schemaObjects to the given list, expanding
        /// attribute group references recursively through mAttributeGroups. defaultNamespace fills
        /// in attributes that have no namespace, and any object other than an attribute or group
        /// reference throws.
        /// </summary>
        private void LoadAttributes(List<SchemaAttribute> attributes, ICollection schemaObjects, string defaultNamespace, string parentName, string parentType, string elementPath)
        {
            foreach (XmlSchemaObject o in schemaObjects)
            {
                XmlSchemaAttribute attribute = o as XmlSchemaAttribute;
                if (attribute != null)
                {
                    // An attribute that belongs to a group is attributed to that group, typed
                    // "Attribute Group", rather than to the element or type that uses it.
                    XmlSchemaAttributeGroup parent = attribute.Parent as XmlSchemaAttributeGroup;
                    if (parent != null)
                        attributes.Add(LoadAttribute(attribute, defaultNamespace, GetQualifiedName(parent.QualifiedName), "Attribute Group", elementPath).ToReference());

                    else
                        attributes.Add(LoadAttribute(attribute, defaultNamespace, parentName, parentType, elementPath).ToReference());
                }

                else
                {
                    XmlSchemaAttributeGroupRef groupRef = o as XmlSchemaAttributeGroupRef;
                    if (groupRef != null)
                    {
                        // The indexer throws if the referenced group was not registered from any
                        // visited file. Members are loaded with an empty path, so they do not
                        // carry the using element's path.
                        XmlSchemaAttributeGroup group = mAttributeGroups[GetQualifiedName(groupRef.RefName)];
                        LoadAttributes(attributes, group.Attributes, defaultNamespace, GetQualifiedName(groupRef.RefName), "Attribute Group", "");
                    }

                    else
                        throw new InvalidOperationException("Unknown attribute type:" + o.ToString());
                }
            }
        }

        /// <summary>
        /// Builds or fetches the SchemaElement for a declaration. A reference returns at once with
        /// only its name and occurrence counts. A name seen before returns the cached instance.
        /// Otherwise the declaration's type is read: anonymous complex types give attributes and a
        /// content model inline, anonymous simple types become entries in SimpleTypes, and named
        /// types are linked through TypeName.
        /// </summary>
        private SchemaElement LoadElement(XmlSchemaElement element, string parentName, string parentType, string elementPath)
        {
            SchemaElement schemaElement = new SchemaElement();
            schemaElement.Namespace = element.QualifiedName.Namespace;
            schemaElement.LocalName = element.QualifiedName.Name;
            schemaElement.Prefix = FindNamespacePrefix(schemaElement.Namespace);

            schemaElement.MaxOccurs = element.MaxOccurs == Decimal.MaxValue ? Int32.MaxValue : Convert.ToInt32(element.MaxOccurs);
            schemaElement.MinOccurs = Convert.ToInt32(element.MinOccurs);

            // Parent, type and path are recorded only for real declarations; a reference's full
            // declaration is built when the global element itself is loaded.
            if ((element.RefName == null) || (element.RefName.IsEmpty))
            {
                schemaElement.ParentName = parentName;
                schemaElement.ParentType = parentType;
                schemaElement.Path = elementPath;
            }

            else
                return schemaElement;

            // The cached instance keeps the parent context of the first place the name was seen.
            if (mElementLookup.ContainsKey(schemaElement.Name))
                return mElementLookup[schemaElement.Name];
            

            mElementLookup.Add(schemaElement.Name, schemaElement);
            // Nested declarations are listed here because no caller adds them to Elements;
            // LoadSchema adds global ones itself.
            if (schemaElement.IsLocal)
                Elements.Add(schemaElement);


            schemaElement.IsAbstract = element.IsAbstract;

            schemaElement.Description = LoadDescription(element.Annotation);

            if ((element.SubstitutionGroup != null) && (!element.SubstitutionGroup.IsEmpty))
            {
                schemaElement.HeadName = element.SubstitutionGroup.Name;
                schemaElement.HeadPrefix = FindNamespacePrefix(element.SubstitutionGroup.Namespace);
            }


            // A global element starts a new context for its children. A local one extends the
            // path; for example, a local "Item" with prefix "tns" under path "/tns:Order" gets
            // "/tns:Order/tns:Item".
            if (!schemaElement.IsLocal)
            {
                parentName = schemaElement.Name;
                parentType = SchemaSource.ElementItems;
                elementPath = "";
            }

            else
            {
                elementPath = elementPath + "/" + GetQualifiedName(schemaElement.LocalName, schemaElement.Prefix);
            }

            XmlSchemaComplexType complexType = element.ElementSchemaType as XmlSchemaComplexType;
            if (complexType != null)
            {
                schemaElement.IsComplexType = true;

                // Only anonymous complex types are expanded here; a named type is recorded through
                // TypeName and built by LoadComplexType.
                if ((complexType.QualifiedName == null) || (complexType.QualifiedName.IsEmpty))
                {
                    XmlSchemaSimpleContentExtension extension = null;
                    if (complexType.ContentModel != null)
                        extension = complexType.ContentModel.Content as XmlSchemaSimpleContentExtension;

                    // Attributes come from a simple content extension when there is one. Otherwise
                    // the declared attributes are used, or the compiled AttributeUses when none
                    // are declared, which includes attributes that come from a base type.
                    if (extension != null)
                        LoadAttributes(schemaElement.Attributes, extension.Attributes, schemaElement.Namespace, parentName, parentType, elementPath);

                    else
                        LoadAttributes(schemaElement.Attributes, (complexType.Attributes.Count > 0) ? complexType.Attributes : complexType.AttributeUses.Values, schemaElement.Namespace, parentName, parentType, elementPath);

                    schemaElement.ContentModel = LoadCompositor(complexType.ContentTypeParticle, parentName, parentType, elementPath);
                    // The library's content type is mapped by enum member name, so
                    // SchemaContentType must have a member of each name used or Enum.Parse throws.
                    schemaElement.ContentType = (SchemaContentType)Enum.Parse(typeof(SchemaContentType), complexType.ContentType.ToString());

                    // Mixed content with no particles is reported as text only, and element-only
                    // content with no particles as empty.
                    if (schemaElement.ContentType == SchemaContentType.Mixed)
                    {
                        if ((schemaElement.ContentModel == null) || (schemaElement.ContentModel.Particles.Count == 0))
                            schemaElement.ContentType = SchemaContentType.TextOnly;
                    }

                    if (schemaElement.ContentType == SchemaContentType.ElementOnly)
                    {
                        if ((schemaElement.ContentModel == null) || (schemaElement.ContentModel.Particles.Count == 0))
                            schemaElement.ContentType = SchemaContentType.Empty;
                    }

                    // The base type is recorded only when it has a name, and the derivation method
                    // is mapped by enum member name.
                    if ((complexType.BaseXmlSchemaType != null) && (!complexType.BaseXmlSchemaType.QualifiedName.IsEmpty))
                    {
                        schemaElement.BaseType = GetQualifiedName(complexType.BaseXmlSchemaType.QualifiedName);

                        schemaElement.DerivedBy = (SchemaDerivationType) Enum.Parse(typeof(SchemaDerivationType), complexType.DerivedBy.ToString());
                    }
                }

                else
                {
                    schemaElement.TypeName = GetQualifiedName(complexType.QualifiedName);
                }


            }

            else
            {
                XmlSchemaSimpleType simpleType = element.ElementSchemaType as XmlSchemaSimpleType;
                if (simpleType != null)
                {
                    // Enumerations and restriction text from the element's simple type are copied
                    // onto the element itself, whether the type is anonymous or named.
                    XmlSchemaSimpleTypeRestriction res = simpleType.Content as XmlSchemaSimpleTypeRestriction;
                    if (res != null)
                    {
                        LoadEnumerations(schemaElement.Enumerations, res.Facets);
                        LoadRestrictions(schemaElement.Restrictions, res.Facets);
                    }

                    // An anonymous simple type is built as its own SimpleTypes entry with the
                    // element's context and namespace, and the element refers to it by that
                    // entry's Name.
                    if ((simpleType.QualifiedName == null) || (simpleType.QualifiedName.IsEmpty))
                    {
                        SchemaSimpleType newType = LoadSimpleType(simpleType);
                        newType.ParentName = parentName;
                        newType.ParentType = parentType;
                        newType.Path = elementPath;
                        newType.Namespace = schemaElement.Namespace;
                        // The set keeps one entry per anonymous type name, even when several
                        // elements produce the same name.
                        if (!mSimpleAnonymous.ContainsKey(newType.Name))
                        {
                            mSimpleAnonymous.Add(newType.Name, null);
                            SimpleTypes.Add(newType);
                        }

                        schemaElement.TypeName = newType.Name;
                    }

                    else
                    {
                        schemaElement.TypeName = GetQualifiedName(simpleType.QualifiedName);
                    }
                }

                else
                    throw new InvalidOperationException("Unknown element schema type: " + element.ElementSchemaType.ToString());

            }

            if ((element.ElementSchemaType.Name == null) && (element.RefName != null))
            {
                foreach (SchemaElement se in Elements)
                {
                    if ((se.LocalName == element.RefName.Name) && (se.Namespace == element.RefName.Namespace))
                    {
                        schemaElement.TypeName = se.TypeName;
                        break;
                    }
                }
            }

            schemaElement.Definition = LoadDefinition(element.SourceUri, schemaElement.Name, "element");

            return schemaElement;
        }

        /// <summary>
        /// Finds the raw XML of a top-level declaration of the given kind and name in the loaded
        /// DOMs and returns its OuterXml, or null if nothing matches. A file URI is turned into a
        /// local path so that it can match the DOM keys.
        /// </summary>
        private string LoadDefinition(string sourceUri, string name, string type)
        {
            if (sourceUri.StartsWith("file:///"))
                sourceUri = new Uri(sourceUri).LocalPath;

            if (mSchemaDocs.ContainsKey(sourceUri))
            {
                XmlNode doc = mSchemaDocs[sourceUri];

                // The name is matched against the name attribute of a direct child of xs:schema,
                // so only global declarations are found.
                XmlNode definition = doc.SelectSingleNode("/xs:schema/xs:" + type + "[@name = '" + name + "']", mNsMgr);
                if ((definition == null) && (name.IndexOf(':') != -1))
                {
                    if (name.StartsWith("http:"))
                        name = name.Substring(5);

                    name = name.Substring(name.IndexOf(':') + 1);

                    definition = doc.SelectSingleNode("/xs:schema/xs:" + type + "[@name = '" + name + "']", mNsMgr);
                }

                if (definition != null)
                    return definition.OuterXml;
            }

            else
            {
                // For a source that has no DOM of its own, every loaded DOM is searched using the
                // name exactly as given.
                foreach (XmlDocument doc in mSchemaDocs.Values)
                {
                    XmlNode definition = doc.SelectSingleNode("/xs:schema/xs:" + type + "[@name = '" + name + "']", mNsMgr);
                    if (definition != null)
                        return definition.OuterXml;
                }
            }


            return null;
        }

        /// <summary>
        /// Builds "prefix:name" from a qualified name, registering its namespace through
        /// FindNamespacePrefix.
        /// </summary>
        private string GetQualifiedName(XmlQualifiedName name)
        {
            string prefix = FindNamespacePrefix(name.Namespace);
            return GetQualifiedName(name.Name, prefix);
        }

        /// <summary>
        /// An empty or null prefix gives the bare name; for example ("Order", "tns") gives
        /// "tns:Order" and ("Order", "") gives "Order".
        /// </summary>
        private string GetQualifiedName(string name, string prefix)
        {
            if ((prefix != null) && (prefix.Length > 0))
                return prefix + ":" + name;

            return name;
        }

        /// <summary>
        /// Builds the model of a named complex type. The attributes and content model are read from
        /// the compiled type with the type's own name as parent and an empty path. The content type
        /// and base are set by the same rules LoadElement uses for anonymous types, and the
        /// declaration XML is attached.
        /// </summary>
        private SchemaComplexType LoadComplexType(XmlSchemaComplexType complexType)
        {
            SchemaComplexType ct = new SchemaComplexType();

            ct.Namespace = complexType.QualifiedName.Namespace;
            ct.LocalName = complexType.QualifiedName.Name;
            ct.Prefix = FindNamespacePrefix(ct.Namespace);

            ct.Description = LoadDescription(complexType.Annotation);

            XmlSchemaSimpleContentExtension extension = null;
            if (complexType.ContentModel != null)
                extension = complexType.ContentModel.Content as XmlSchemaSimpleContentExtension;

            // The attribute source follows the same order as in LoadElement: simple content
            // extension, then declared attributes, then the compiled AttributeUses.
            if (extension != null)
                LoadAttributes(ct.Attributes, extension.Attributes, ct.Namespace, ct.Name, ComplexTypeItems, "");
            

            else
                LoadAttributes(ct.Attributes, (complexType.Attributes.Count > 0) ? complexType.Attributes : complexType.AttributeUses.Values, ct.Namespace, ct.Name, ComplexTypeItems, "");

            // Elements in the content model are attributed to this type, or to the declaring named
            // type per LoadCompositor.
            ct.ContentModel = LoadCompositor(complexType.ContentTypeParticle, ct.Name, ComplexTypeItems, "");
            ct.ContentType = (SchemaContentType)Enum.Parse(typeof(SchemaContentType), complexType.ContentType.ToString());

            if (ct.ContentType == SchemaContentType.Mixed)
            {
                if ((ct.ContentModel == null) || (ct.ContentModel.Particles.Count == 0))
                    ct.ContentType = SchemaContentType.TextOnly;
            }


            if (ct.ContentType == SchemaContentType.ElementOnly)
            {
                if ((ct.ContentModel == null) || (ct.ContentModel.Particles.Count == 0))
                    ct.ContentType = SchemaContentType.Empty;
            }

            if ((complexType.BaseXmlSchemaType != null) && (!complexType.BaseXmlSchemaType.QualifiedName.IsEmpty))
            {
                ct.BaseType = GetQualifiedName(complexType.BaseXmlSchemaType.QualifiedName);

                // IsBaseComplex separates complex bases from simple ones, such as a type extending
                // a built-in simple type.
                XmlSchemaComplexType baseComplex = complexType.BaseXmlSchemaType as XmlSchemaComplexType;
                
                if (baseComplex != null)
                    ct.IsBaseComplex = true;

                // A base with the type's own name, as in an xs:redefine where a type derives from
                // its earlier definition, is dropped, and DerivedBy is left unset.
                if (ct.Name == ct.BaseType)
                    ct.BaseType = null;

                else
                    ct.DerivedBy = (SchemaDerivationType)Enum.Parse(typeof(SchemaDerivationType), complexType.DerivedBy.ToString());
            }

            ct.Definition = LoadDefinition(complexType.SourceUri, ct.Name, "complexType");

            return ct;
        }

        /// <summary>
        /// Builds the model of a simple type, named or anonymous, with its base, enumerations,
        /// restriction text and declaration XML. An anonymous type has an empty qualified name, so
        /// its Namespace is empty and its prefix is "".
        /// </summary>
        private SchemaSimpleType LoadSimpleType(XmlSchemaSimpleType simpleType)
        {
            SchemaSimpleType st = new SchemaSimpleType();

            st.Namespace = simpleType.QualifiedName.Namespace;
            st.LocalName = simpleType.QualifiedName.Name;
            st.Prefix = FindNamespacePrefix(st.Namespace);

            st.Description = LoadDescription(simpleType.Annotation);

            if ((simpleType.BaseXmlSchemaType != null) && (!simpleType.BaseXmlSchemaType.QualifiedName.IsEmpty))
            {
                st.BaseType = GetQualifiedName(simpleType.BaseXmlSchemaType.QualifiedName);

                // As with complex types, a base that has the type's own name is dropped instead of
                // being reported as a derivation.
                if (st.Name == st.BaseType)
                    st.BaseType = null;

                else
                    st.DerivedBy = (SchemaDerivationType) Enum.Parse(typeof(SchemaDerivationType), simpleType.DerivedBy.ToString());
            }

            // Facets are read only from restrictions; list and union content adds no enumerations
            // or restrictions.
            XmlSchemaSimpleTypeRestriction res = simpleType.Content as XmlSchemaSimpleTypeRestriction;
            if (res != null)
            {
                LoadEnumerations(st.Enumerations, res.Facets);
                LoadRestrictions(st.Restrictions, res.Facets);
            }

            st.Definition = LoadDefinition(simpleType.SourceUri, st.Name, "simpleType");

            return st;
        }

        /// <summary>
        /// Adds one entry per enumeration facet, holding its value and documentation, in schema
        /// order; other facets are skipped.
        /// </summary>
        private void LoadEnumerations(List<SchemaEnumeration> enumerations, XmlSchemaObjectCollection facets)
        {
            foreach (XmlSchemaObject o in facets)
            {
                XmlSchemaEnumerationFacet enumeration = o as XmlSchemaEnumerationFacet;

                if (enumeration != null)
                {
                    SchemaEnumeration se = new SchemaEnumeration();
                    se.Name = enumeration.Value;
                    se.Description = LoadDescription(enumeration.Annotation);
                    enumerations.Add(se);
                }
            }
        }

        /// <summary>
        /// Turns each recognized facet into one readable sentence, in schema order. Enumeration
        /// facets and unrecognized facets add nothing here.
        /// </summary>
        private void LoadRestrictions(List<string> restrictions, XmlSchemaObjectCollection facets)
        {
            foreach (XmlSchemaObject o in facets)
            {
                string restriction = null;

                XmlSchemaPatternFacet pattern = o as XmlSchemaPatternFacet;
                if (pattern != null)
                {
                    restriction = string.Format("Value must match the following pattern: {0}", pattern.Value);
                    restrictions.Add(restriction);
                }

                else
                {
                    XmlSchemaLengthFacet length = o as XmlSchemaLengthFacet;
                    if (length != null)
                    {
                        restriction = string.Format("Length of value must be equal to {0}.", length.Value);
                        restrictions.Add(restriction);
                    }

                    else
                    {
                        XmlSchemaMaxLengthFacet maxLength = o as XmlSchemaMaxLengthFacet;
                        if (maxLength != null)
                        {
                            restriction = string.Format("Length of value must be less than or equal to {0}.", maxLength.Value);
                            restrictions.Add(restriction);
                        }

                        else
                        {
                            XmlSchemaMinLengthFacet minLength = o as XmlSchemaMinLengthFacet;
                            if (minLength != null)
                            {
                                restriction = string.Format("Length of value must be greater than or equal to {0}.", minLength.Value);
                                restrictions.Add(restriction);
                            }

                            else
                            {
                                XmlSchemaWhiteSpaceFacet whiteSpace = o as XmlSchemaWhiteSpaceFacet;
                                if (whiteSpace != null)
                                {
                                    // Only "collapse" and "replace" produce text; "preserve" and
                                    // any other value add nothing.
                                    switch (whiteSpace.Value)
                                    {
                                        case "collapse":
                                            restriction = "Leading and trailing whitespace characters are removed. Sequences of whitespace characters within the value are replaced by a single space.";
                                            restrictions.Add(restriction);
                                            break;

                                        case "replace":
                                            restriction = "All whitespace characters are replaced with spaces.";
                                            restrictions.Add(restriction);
                                            break;
                                    }
                                }

                                else
                                {
                                    XmlSchemaMaxExclusiveFacet maxExclusive = o as XmlSchemaMaxExclusiveFacet;
                                    if (maxExclusive != null)
                                    {
                                        restriction = string.Format("The value must be less than {0}.", maxExclusive.Value);
                                        restrictions.Add(restriction);
                                    }

                                    else
                                    {
                                        XmlSchemaMinExclusiveFacet minExclusive = o as XmlSchemaMinExclusiveFacet;
                                        if (minExclusive != null)
                                        {
                                            restriction = string.Format("The value must be greater than {0}.", minExclusive.Value);
                                            restrictions.Add(restriction);
                                        }

                                        else
                                        {
                                            XmlSchemaMaxInclusiveFacet maxInclusive = o as XmlSchemaMaxInclusiveFacet;
                                            if (maxInclusive != null)
                                            {
                                                restriction = string.Format("The value must be less than or equal to {0}.", maxInclusive.Value);
                                                restrictions.Add(restriction);
                                            }

                                            else
                                            {
                                                XmlSchemaMinInclusiveFacet minInclusive = o as XmlSchemaMinInclusiveFacet;
                                                if (minInclusive != null)
                                                {
                                                    restriction = string.Format("The value must be greater than or equal to {0}.", minInclusive.Value);
                                                    restrictions.Add(restriction);
                                                }

                                                else
                                                {
                                                    XmlSchemaTotalDigitsFacet totalDigits = o as XmlSchemaTotalDigitsFacet;
                                                    if (totalDigits != null)
                                                    {
                                                        restriction = string.Format("The number of digits in the value must be less than or equal to {0}.", totalDigits.Value);
                                                        restrictions.Add(restriction);
                                                    }

                                                    else
                                                    {
                                                        XmlSchemaFractionDigitsFacet fractionDigits = o as XmlSchemaFractionDigitsFacet;
                                                        if (fractionDigits != null)
                                                        {
                                                            restriction = string.Format("The number of digits to the right of the decimal point must be less than or equal to {0}.", fractionDigits.Value);
                                                            restrictions.Add(restriction);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds or fetches the SchemaAttribute for a declaration, in the same way as LoadElement.
        /// A reference returns only its name and Required. A repeated name returns the cached
        /// instance. Otherwise it reads facets, the type or base type, use, default value and
        /// declaration XML.
        /// </summary>
        private SchemaAttribute LoadAttribute(XmlSchemaAttribute attribute, string defaultNamespace, string parentName, string parentType, string elementPath)
        {
            SchemaAttribute schemaAttribute = new SchemaAttribute();
            schemaAttribute.Namespace = attribute.QualifiedName.Namespace;
            // An attribute with no namespace takes the namespace of its element or type.
            // LoadSchema passes null, which FindNamespacePrefix turns into an empty prefix.
            if (schemaAttribute.Namespace.Length == 0)
                schemaAttribute.Namespace = defaultNamespace;

            schemaAttribute.LocalName = attribute.QualifiedName.Name;
            schemaAttribute.Prefix = FindNamespacePrefix(schemaAttribute.Namespace);

            // Parent, type and path are recorded only for real declarations, not for references.
            if ((attribute.RefName == null) || (attribute.RefName.IsEmpty))
            {
                schemaAttribute.ParentName = parentName;
                schemaAttribute.ParentType = parentType;
                schemaAttribute.Path = elementPath;
            }

            else
            {
                // A reference says its own use; the global declaration it names has none.
                schemaAttribute.Required = attribute.Use == XmlSchemaUse.Required;
                return schemaAttribute;
            }

            // The first declaration built under a name is reused, together with its parent
            // context, for later uses.
            if (mAttributeLookup.ContainsKey(schemaAttribute.Name))
                return mAttributeLookup[schemaAttribute.Name];

            mAttributeLookup.Add(schemaAttribute.Name, schemaAttribute);
            // Nested declarations are listed here; global ones are added by LoadSchema.
            if (schemaAttribute.IsLocal)
                Attributes.Add(schemaAttribute);

            schemaAttribute.Description = LoadDescription(attribute.Annotation);

            XmlSchemaSimpleType simpleType = attribute.AttributeSchemaType;

            if (simpleType != null)
            {
                XmlSchemaSimpleTypeRestriction res = simpleType.Content as XmlSchemaSimpleTypeRestriction;
                if (res != null)
                {
                    LoadEnumerations(schemaAttribute.Enumerations, res.Facets);
                    LoadRestrictions(schemaAttribute.Restrictions, res.Facets);
                }
            }

            // For an anonymous or missing type, the derivation and base come from the simple type,
            // and TypeName falls back to SchemaTypeName, which gives an empty name for an
            // anonymous type.
            if ((attribute.AttributeSchemaType == null) || (attribute.AttributeSchemaType.QualifiedName == null) || (attribute.AttributeSchemaType.QualifiedName.IsEmpty))
            {
                if ((simpleType != null) && (simpleType.BaseXmlSchemaType != null) && (!simpleType.BaseXmlSchemaType.QualifiedName.IsEmpty))
                {
                    schemaAttribute.DerivedBy = (SchemaDerivationType)Enum.Parse(typeof(SchemaDerivationType), simpleType.DerivedBy.ToString());
                    schemaAttribute.BaseType = GetQualifiedName(simpleType.BaseXmlSchemaType.QualifiedName);
                }

                schemaAttribute.TypeName = GetQualifiedName(attribute.SchemaTypeName);
            }


            else
            {
                schemaAttribute.TypeName = GetQualifiedName(attribute.AttributeSchemaType.QualifiedName);
            }

            // Use and default are read from this declaration, so a prohibited or optional use
            // leaves Required false.
            schemaAttribute.Required = attribute.Use == XmlSchemaUse.Required;
            schemaAttribute.DefaultValue = attribute.DefaultValue;
            schemaAttribute.Definition = LoadDefinition(attribute.SourceUri, schemaAttribute.Name, "attribute");
            return schemaAttribute;
        }

        /// <summary>
        /// Joins the text of every documentation item in an annotation. Each line is trimmed and
        /// followed by a single space, so "  First\n  second " becomes "First second ". A null
        /// annotation gives null, and appinfo items are ignored.
        /// </summary>
        private string LoadDescription(XmlSchemaAnnotation annotation)
        {
            if (annotation != null)
            {
                StringBuilder description = new StringBuilder();
                
                foreach (object o in annotation.Items)
                {
                    XmlSchemaDocumentation documentation = o as XmlSchemaDocumentation;

                    if (documentation != null)
                    {
                        foreach (XmlNode node in documentation.Markup)
                        {
                            // Splitting on '\n' and trimming removes the indentation that
                            // documentation text picks up inside the schema file.
                            string[] lines = node.InnerText.Split('\n');
                            foreach (string line in lines)
                            {
                                description.Append(line.Trim());
                                description.Append(" ");
                            }
                        }
                    }
                }

                return description.ToString();
            }

            return null;
        }
    }
}
