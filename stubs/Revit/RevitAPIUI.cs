// Stand-in for Revit: the RevitAPIUI types the add-in calls, with only the members it uses.
using System.Windows.Forms;
using Autodesk.Revit.DB;
using View = Autodesk.Revit.DB.View;

namespace Autodesk.Revit.UI
{
    public enum Result { Succeeded, Failed }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalCommandAvailability
    {
        bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories);
    }

    public class ExternalCommandData { public UIApplication Application { get; set; } }

    public class UIApplication { public UIDocument ActiveUIDocument { get; set; } }

    public class UIDocument
    {
        public Document Document { get; set; }
        public View ActiveView { get; set; }
        public Selection.Selection Selection { get; } = new Selection.Selection();
    }
}

namespace Autodesk.Revit.UI.Selection
{
    public enum ObjectType { Nothing }

    public class Selection
    {
        /// <summary>Cancel is the user's Esc; OK picks nothing.</summary>
        public Reference PickObject(ObjectType objectType, string statusPrompt)
        {
            if (MessageBox.Show(statusPrompt, "Revit", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                throw new Exceptions.OperationCanceledException();
            // Revit returns the picked object's Reference here, never null.
            return null;
        }
    }
}
