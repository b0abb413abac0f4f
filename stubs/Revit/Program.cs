// Stand-in for Revit: its part of loading the add-in manifest and running the commands a user clicks.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Autodesk.Revit
{
    public static class Program
    {
        /// <summary>Revit.exe MANIFEST.addin MODEL.txt COMMAND...: runs the commands one after another on one document.</summary>
        [STAThread]
        public static void Main(string[] args)
        {
            ExternalCommandData commandData = Open(args[1]);
            string folder = Path.GetDirectoryName(Path.GetFullPath(args[0]));
            XElement[] addIns = XDocument.Load(args[0]).Root.Elements("AddIn").Where(a => (string)a.Attribute("Type") == "Command").ToArray();
            foreach (string name in args.Skip(2))
            {
                XElement addIn = addIns.Single(a => ((string)a.Element("FullClassName")).EndsWith("." + name));
                object command = Assembly.LoadFrom(Path.Combine(folder, (string)addIn.Element("Assembly"))).CreateInstance((string)addIn.Element("FullClassName"));
                string message = "";
                // This stub asks the command object itself whether it is available and always
                // passes an empty category set, whereas Revit asks the class named by the
                // manifest's AvailabilityClassName and passes the categories of the current
                // selection.
                if (((IExternalCommandAvailability)command).IsCommandAvailable(commandData.Application, new CategorySet()))
                    Console.WriteLine((name + ": " + ((IExternalCommand)command).Execute(commandData, ref message, new ElementSet()) + " " + message).TrimEnd());
            }
        }

        /// <summary>A model holds one component a line, "category,name"; ids count from 1.</summary>
        public static ExternalCommandData Open(string modelPath)
        {
            Document document = new Document { Title = Path.GetFileNameWithoutExtension(modelPath) };
            foreach (string[] parts in File.ReadAllLines(modelPath).Select(line => line.Split(new[] { ',' }, 2)))
                document.Elements.Add(new FamilyInstance { Id = new ElementId(document.Elements.Count + 1), Category = new Category { Name = parts[0] }, Name = parts[1], Document = document });
            UIDocument uiDocument = new UIDocument { Document = document, ActiveView = new View { Document = document } };
            return new ExternalCommandData { Application = new UIApplication { ActiveUIDocument = uiDocument } };
        }
    }
}
