// Stand-in for RootPro CAD's add-in API and the VSTA runtime it loads add-ins with: only what the add-in calls, and what a host needs to set up a document and run a command.
using System.Collections.Generic;
using RootPro.RootProCAD.Command;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    /// <summary>
    /// VSTA's IEntryPoint also declares Initialize and InitializeDataBindings; this stub keeps only
    /// FinishInitialization and OnShutdown, the two calls the host code here makes.
    /// </summary>
    public interface IEntryPoint
    {
        void FinishInitialization();
        void OnShutdown();
    }
}

namespace RootPro.RootProCAD
{
    using Microsoft.VisualStudio.Tools.Applications.Runtime;

    public abstract class ApplicationEntryPoint : IEntryPoint
    {
        public Document ActiveDocument { get; } = new Document();

        public CommandManager CommandManager { get; } = new CommandManager();

        protected abstract string PrimaryCookie { get; }

        protected virtual void FinishInitialization()
        {
        }

        protected virtual void OnShutdown()
        {
        }

        void IEntryPoint.FinishInitialization()
        {
            FinishInitialization();
        }

        void IEntryPoint.OnShutdown()
        {
            OnShutdown();
        }
    }

    public class Document
    {
        public Drawing CurrentDrawing { get; } = new Drawing();

        public SelectionManager SelectionManager { get; } = new SelectionManager();

        public LayerTable LayerTable { get; } = new LayerTable();

        public UndoManager UndoManager { get; } = new UndoManager();
    }

    public class Drawing
    {
        public List<Shape> Shapes { get; } = new List<Shape>();

        public Shape AddShape(Layer layer)
        {
            Shape shape = new Shape { Drawing = this, Layer = layer };
            Shapes.Add(shape);
            return shape;
        }
    }

    public class Shape
    {
        public Drawing Drawing { get; internal set; }

        public Layer Layer { get; set; }

        public Shape Copy()
        {
            Shape copy = (Shape)MemberwiseClone();
            Drawing.Shapes.Add(copy);
            return copy;
        }
    }

    public class Layer
    {
        public string Name { get; set; }
    }

    public class LayerTable : List<Layer>
    {
        public Layer CurrentLayer { get; set; }
    }

    public class SelectionManager
    {
        public SelectedShapeCollection SelectedShapes { get; } = new SelectedShapeCollection();
    }

    public class SelectedShapeCollection : List<SelectedShape>
    {
    }

    public class SelectedShape
    {
        public Shape Shape { get; set; }
    }

    public class UndoManager
    {
        public void BeginUndoUnit()
        {
        }

        public void EndUndoUnit()
        {
        }
    }
}

namespace RootPro.RootProCAD.Command
{
    public delegate void MacroCommandCallback();

    public class CommandManager
    {
        private readonly Dictionary<string, MacroCommandCallback> macroCommands = new Dictionary<string, MacroCommandCallback>();

        public IEnumerable<string> MacroCommandNames
        {
            get { return macroCommands.Keys; }
        }

        public void AddMacroCommand(string name, MacroCommandCallback callback)
        {
            macroCommands[name] = callback;
        }

        public void RemoveMacroCommand(MacroCommandCallback callback)
        {
            foreach (KeyValuePair<string, MacroCommandCallback> command in macroCommands)
            {
                if (command.Value == callback)
                {
                    macroCommands.Remove(command.Key);
                    return;
                }
            }
        }

        public void RunMacroCommand(string name)
        {
            macroCommands[name]();
        }
    }
}
