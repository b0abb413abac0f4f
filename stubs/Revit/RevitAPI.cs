// Stand-in for Revit: the RevitAPI types the add-in calls, with only the members it uses.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Manual }
    public enum RegenerationOption { Manual }
    public enum JournalingMode { UsingCommandData }
    /// <summary>
    /// These attribute constructors discard their argument, while Revit's attributes keep it in a
    /// Mode or Option property.
    /// </summary>
    public class TransactionAttribute : Attribute { public TransactionAttribute(TransactionMode mode) { } }
    public class RegenerationAttribute : Attribute { public RegenerationAttribute(RegenerationOption option) { } }
    public class JournalingAttribute : Attribute { public JournalingAttribute(JournalingMode mode) { } }
}

namespace Autodesk.Revit.Exceptions
{
    public class OperationCanceledException : Exception { }
}

namespace Autodesk.Revit.DB
{
    public class ElementId
    {
        public ElementId(int id) { IntegerValue = id; }
        public int IntegerValue { get; }
    }

    public class Category { public string Name { get; set; } }

    public class Element
    {
        public ElementId Id { get; set; }
        public string Name { get; set; }
        public Category Category { get; set; }
        public Document Document { get; set; }
        public bool IsHidden(View view) { return view.Hidden.Contains(Id.IntegerValue); }
    }

    public class FamilyInstance : Element { }

    /// <summary>Prints each hide and unhide.</summary>
    public class View : Element
    {
        internal HashSet<int> Hidden = new HashSet<int>();

        /// <summary>
        /// This stub needs no open transaction, unlike Revit, which throws when elements are hidden
        /// or shown outside one.
        /// </summary>
        public void HideElements(ICollection<ElementId> ids)
        {
            Hidden.UnionWith(ids.Select(id => id.IntegerValue));
            Console.WriteLine("隐藏: " + string.Join(",", ids.Select(id => id.IntegerValue)));
        }

        public void UnhideElements(ICollection<ElementId> ids)
        {
            Hidden.ExceptWith(ids.Select(id => id.IntegerValue));
            Console.WriteLine("显示: " + string.Join(",", ids.Select(id => id.IntegerValue)));
        }
    }

    public class Document
    {
        public string Title { get; set; }
        public List<Element> Elements { get; } = new List<Element>();
        public Element GetElement(ElementId id) { return Elements.Find(e => e.Id.IntegerValue == id.IntegerValue); }
    }

    public class ElementSet { }
    public class CategorySet { }
    public class Reference { }

    public class FilteredElementCollector : List<Element>
    {
        public FilteredElementCollector(Document document) : base(document.Elements) { }
        public FilteredElementCollector OfClass(Type type) { RemoveAll(e => !type.IsInstanceOfType(e)); return this; }
    }
}
