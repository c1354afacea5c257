// Host stand-in: resumes a suspended update from within the GUI operation that started it.
namespace Melmedex.UI
{
    public class ResumeWithinGuiOperation
    {
    }
}
