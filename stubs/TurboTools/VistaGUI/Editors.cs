// Stand-in for the outside Vista editor libraries: the interfaces the blade-design objects
// implement and the editor forms their Edit methods open. Headless, a form shows nothing: its
// dialog returns OK at once, leaving the design as it is.
using System.Windows.Forms;

namespace Melmedex.TurboSystem
{
    /// <summary>A modal editor of one design object.</summary>
    public abstract class VistaEditorForm
    {
        public object Design { get; private set; }
        public object Context { get; private set; }
        protected VistaEditorForm(object design, object context) { Design = design; Context = context; }
        public DialogResult ShowDialog() { return DialogResult.OK; }
        public DialogResult ShowDialog(IWin32Window owner) { return DialogResult.OK; }
    }
}

namespace Melmedex.TurboSystem.CCDInterface
{
    public interface IVistaCCDBladeDesign { }
}

namespace Melmedex.TurboSystem.CCMInterface
{
    public interface IVistaCCMBladeDesign { }
}

namespace Melmedex.TurboSystem.RTDGUI
{
    public interface IVistaRTDBladeDesign { }
    public class GUIForm : VistaEditorForm { public GUIForm(object design, object context) : base(design, context) { } }
}

namespace Melmedex.TurboSystem.CCDGUI
{
    public class GUIForm : VistaEditorForm { public GUIForm(object design, object context) : base(design, context) { } }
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
