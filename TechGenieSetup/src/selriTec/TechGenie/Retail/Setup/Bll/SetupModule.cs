/*
 * Plain data for the comparison list: a SetupModule is one feature row tied by reference to its
 * Setup group, with five independent bool flags.
 */
namespace selriTec.TechGenie.Retail.Setup.Bll
{
  public class SetupModule
    {
        public Setup Setup { get; set; }
        public string ModuleName { get; set; }
        public bool chkFirst { get; set; }
        public bool chkSecond { get; set; }
        public bool chkThird { get; set; }
        public bool chkForth { get; set; }
        public bool chkFifth { get; set; }
    }

    public class Setup
    {
        public string Name { get; set; }
    }
}
