// Stand-in for the outside Vista editor libraries: the interfaces the blade-design objects
// implement and the editor forms their Edit methods open. Headless, a form shows nothing: its
// dialog returns OK at once. The turbine and compressor editors compute the design from its inputs
// while open, as the real editors do, through the design's own meanline calculation (its Update).
using System.Windows.Forms;
using Melmedex.Core.Commands;

namespace Melmedex.TurboSystem
{
    /// <summary>A modal editor of one design object.</summary>
    public abstract class VistaEditorForm
    {
        public object Design { get; private set; }
        public object Context { get; private set; }
        protected VistaEditorForm(object design, object context) { Design = design; Context = context; }
        /// <summary>The editor shown last.</summary>
        public static VistaEditorForm LastShown { get; private set; }
        public DialogResult ShowDialog() { LastShown = this; Compute(); return DialogResult.OK; }
        public DialogResult ShowDialog(IWin32Window owner) { return ShowDialog(); }
        /// <summary>What the editor computes while the user edits.</summary>
        protected virtual void Compute() { }
    }
}

namespace Melmedex.TurboSystem.CCDInterface
{
    public interface IVistaCCDBladeDesign { void Update(IFullContext context); }
}

namespace Melmedex.TurboSystem.CCMInterface
{
    public interface IVistaCCMBladeDesign { }
}

namespace Melmedex.TurboSystem.RTDGUI
{
    public interface IVistaRTDBladeDesign { void Update(IFullContext context); }
    public class GUIForm : VistaEditorForm
    {
        public GUIForm(object design, object context) : base(design, context) { }
        protected override void Compute() { ((IVistaRTDBladeDesign)Design).Update((IFullContext)Context); }
    }
}

namespace Melmedex.TurboSystem.CCDGUI
{
    public class GUIForm : VistaEditorForm
    {
        public GUIForm(object design, object context) : base(design, context) { }
        protected override void Compute() { ((CCDInterface.IVistaCCDBladeDesign)Design).Update((IFullContext)Context); }
    }
}

namespace Melmedex.TurboSystem.CCMGUI
{
    public class GUIForm : VistaEditorForm { public GUIForm(object design, object context) : base(design, context) { } }
}

namespace Melmedex.TurboSystem.CPDGUI
{
    public class GUIForm : VistaEditorForm { public GUIForm(object design, object context) : base(design, context) { } }
}

namespace Melmedex.TurboSystem.AFDGUI
{
    public interface IVistaAFDMeanline { }
    public interface IVistaAFDAnalysis { }
    public class MeanlineGUIForm : VistaEditorForm { public MeanlineGUIForm(object design, object context) : base(design, context) { } }
    public class AnalysisGUIForm : VistaEditorForm { public AnalysisGUIForm(object design, object context) : base(design, context) { } }
    public class DesignGUIForm : VistaEditorForm { public DesignGUIForm(object design, object context) : base(design, context) { } }
}

namespace Melmedex.TurboSystem.TurboSetupGUI
{
    public class SetupForm : VistaEditorForm { public SetupForm(object design, object context) : base(design, context) { } }
}

namespace Melmedex.TurboSystem.PerformanceMapGUI
{
    public class PerformanceMapForm : VistaEditorForm { public PerformanceMapForm(object design, object context) : base(design, context) { } }
}
