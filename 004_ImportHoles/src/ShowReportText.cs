/*
 * An empty internal class holding only a parameterless constructor.
 */
namespace ImportHoles
{
   internal class ShowReportText
    {
        public ShowReportText()
        {

        }



    }
}
