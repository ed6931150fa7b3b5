// Example: does RootPro CAD's part. Loads the add-in, selects the shapes given, runs the named macro command, prints the shapes.
using System;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using RootPro.RootProCAD;
using RCAddInShapeCopyOntoTheLayerCS;

namespace Example
{
    static class Program
    {
        /// <summary>
        /// args[0] names the macro command and each later argument is the index of one of the three
        /// shapes to select; an index outside 0 to 2 or a non-number throws.
        /// </summary>
        static void Main(string[] args)
        {
            RootProCADApplication application = new RootProCADApplication();
            ((IEntryPoint)application).FinishInitialization();
            Document document = application.ActiveDocument;
            document.LayerTable.Add(new Layer { Name = "A" });
            document.LayerTable.Add(new Layer { Name = "B" });
            for (int i = 0; i < 3; i++)
                document.CurrentDrawing.AddShape(document.LayerTable[0]);
            // With every shape on A and B current, any shape the command copies or moves prints as
            // B.
            document.LayerTable.CurrentLayer = document.LayerTable[1];
            for (int i = 1; i < args.Length; i++)
                document.SelectionManager.SelectedShapes.Add(new SelectedShape { Shape = document.CurrentDrawing.Shapes[int.Parse(args[i])] });
            // A name the add-in did not register throws KeyNotFoundException from the command
            // dictionary.
            application.CommandManager.RunMacroCommand(args[0]);
            // Copies come after the three originals, so copying shapes 0 and 2 prints layers A A A
            // B B, as the tests expect.
            for (int i = 0; i < document.CurrentDrawing.Shapes.Count; i++)
                Console.WriteLine(i + " " + document.CurrentDrawing.Shapes[i].Layer.Name);
            ((IEntryPoint)application).OnShutdown();
        }
    }
}
