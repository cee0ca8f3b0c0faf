/*
 * Pages and Applications each keep the WebAii Manager given to their constructor in a private
 * field.
 */
namespace TestProject1
{
    using ArtOfTest.WebAii.Core;

    public class Pages
    {
        private Manager _manager;
        public Pages(Manager manager) { _manager = manager; }
    }

    public class Applications
    {
        private Manager _manager;
        public Applications(Manager manager) { _manager = manager; }
    }
}
