/*
 * Tests the add-in through the stub CAD. The constructor loads the add-in into a fresh application
 * and builds layers A and B, with three shapes on A and B as the current layer. Run selects shapes
 * by index and runs a command while a Windows Forms timer closes whatever window the command
 * opens. It then returns the shapes' layer names in drawing order.
 */
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using RootPro.RootProCAD;
using RCAddInShapeCopyOntoTheLayerCS;
using Xunit;

namespace Tests
{
    // One class, so that no two message boxes are shown at once.
    public class RootProCADApplicationTests
    {
        /// <summary>
        /// Both names must match the keys the add-in registers exactly, since RunMacroCommand looks
        /// them up in a dictionary.
        /// </summary>
        private const string CopyCommand = "選択図形をカレントレイヤにコピー";
        private const string MoveCommand = "選択図形カレントレイヤに移動";
        private readonly RootProCADApplication application = new RootProCADApplication();

        public RootProCADApplicationTests()
        {
            ((IEntryPoint)application).FinishInitialization();
            Document document = application.ActiveDocument;
            document.LayerTable.Add(new Layer { Name = "A" });
            document.LayerTable.Add(new Layer { Name = "B" });
            for (int i = 0; i < 3; i++)
                document.CurrentDrawing.AddShape(document.LayerTable[0]);
            document.LayerTable.CurrentLayer = document.LayerTable[1];
        }

        // Selects the shapes, runs the command as the CAD's menu does, closes its message box, and gives each shape's layer.
        private string Run(string command, params int[] selected)
        {
            Document document = application.ActiveDocument;
            foreach (int i in selected)
                document.SelectionManager.SelectedShapes.Add(new SelectedShape { Shape = document.CurrentDrawing.Shapes[i] });
            int shown = 0;
            // A Windows Forms timer ticks through the thread's message loop, so it can fire only
            // while a modal window opened by the command is pumping messages.
            using (Timer timer = new Timer { Interval = 200 })
            {
                timer.Tick += (sender, e) =>
                {
                    timer.Stop();
                    // ToArray copies the list first, because closing a form removes it from
                    // OpenForms while the loop is running.
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        form.Close();
                        shown++;
                    }
                };
                timer.Start();
                application.CommandManager.RunMacroCommand(command);
            }
            // Exactly one window must have opened, even when nothing is selected.
            Assert.Equal(1, shown);
            return string.Join(" ", document.CurrentDrawing.Shapes.Select(shape => shape.Layer.Name));
        }

        [Fact]
        public void LoadingRegistersBothCommandsAndUnloadingRemovesThem()
        {
            Assert.Equal(new[] { CopyCommand, MoveCommand }, application.CommandManager.MacroCommandNames);
            ((IEntryPoint)application).OnShutdown();
            Assert.Empty(application.CommandManager.MacroCommandNames);
        }

        [Fact]
        public void CopyPutsCopiesOfTheSelectedShapesOnTheCurrentLayer()
        {
            // Copies of shapes 0 and 2 are appended on B after the three originals.
            Assert.Equal("A A A B B", Run(CopyCommand, 0, 2));
        }

        [Fact]
        public void MovePutsTheSelectedShapesOnTheCurrentLayer()
        {
            Assert.Equal("B A B", Run(MoveCommand, 0, 2));
        }

        [Fact]
        public void WithNothingSelectedBothCommandsChangeNothing()
        {
            Assert.Equal("A A A", Run(CopyCommand));
            Assert.Equal("A A A", Run(MoveCommand));
        }
    }
}
