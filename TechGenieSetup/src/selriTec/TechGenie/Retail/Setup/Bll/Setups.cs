/*
 * Builds the comparison data shown by the Comparision window: a fixed list of SetupModule rows,
 * each pointing at one of six shared Setup objects, wrapped in a ListCollectionView grouped by the
 * Setup's name. The group names are registered in a fixed order and also published through the
 * static SubModules field. Each call creates new objects and a new view and replaces SubModules.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;

namespace selriTec.TechGenie.Retail.Setup.Bll
{
   public class Setups
   {
       List<Setup> lstSetup = new List<Setup>();
       /// <summary>
       /// Assigned on each GetSetupListCollectionView call to the same collection instance as the
       /// group description's GroupNames, so it lists the six group names in display order; null
       /// before the first call.
       /// </summary>
       public static ObservableCollection<object> SubModules;
       /// <summary>
       /// Static, so it uses no instance state; lstSetup plays no part in the result.
       /// </summary>
       public static ListCollectionView GetSetupListCollectionView()
       {
           // Rows of one group share a single Setup instance; grouping keys on its Name, so two
           // instances with the same Name would still fall in one group.
           Setup computerOptimizer = new Setup { Name = "PC Tune Up" };
           Setup systemTools = new Setup { Name = "Maintenance Tools" };
           Setup antiVirus = new Setup { Name = "Anti-Virus" };
           Setup fireWall = new Setup { Name = "FireWall" };
           Setup parentalControl = new Setup { Name = "Parental Control" };
           Setup antiSpam = new Setup { Name = "Antispam" };


           // The 25 rows carry identical flags within each group: chkFifth is true on every row,
           // chkFirst only for Anti-Virus, chkSecond only for PC Tune Up, chkThird for PC Tune Up
           // and Maintenance Tools, chkForth for Anti-Virus, FireWall, Parental Control and
           // Antispam.
           var setupList = new List<SetupModule>
            { 

               //Computer Optimizer
               new SetupModule{Setup=computerOptimizer,chkFirst=false,chkSecond=true,chkThird=true, chkForth=false,chkFifth=true,ModuleName="One click PC Optimization"},
               new SetupModule{Setup =computerOptimizer,chkFirst=false,chkSecond=true,chkThird=true, chkForth=false,chkFifth=true,ModuleName="Internet Optimization"},
               new SetupModule{Setup=computerOptimizer,chkFirst=false,chkSecond=true,chkThird=true, chkForth=false,chkFifth=true,ModuleName="Registry cleaner"},
               new SetupModule{Setup=computerOptimizer,chkFirst=false,chkSecond=true,chkThird=true, chkForth=false,chkFifth=true,ModuleName="Disk Defragmentation"},
               new SetupModule{Setup =computerOptimizer,chkFirst=false,chkSecond=true,chkThird=true, chkForth=false,chkFifth=true,ModuleName="Security Advisor"},
               
               //System Tools
               new SetupModule{Setup=systemTools,chkFirst=false,chkSecond=false,chkThird=true, chkForth=false,chkFifth=true,ModuleName="Duplicate File Finder"},
               new SetupModule{Setup=systemTools,chkFirst=false,chkSecond=false,chkThird=true, chkForth=false,chkFifth=true,ModuleName="Backup & Restore"},
               new SetupModule{Setup=systemTools,chkFirst=false,chkSecond=false,chkThird=true, chkForth=false,chkFifth=true,ModuleName="File Encryption & Decryption"},
               new SetupModule{Setup=systemTools,chkFirst=false,chkSecond=false,chkThird=true, chkForth=false,chkFifth=true,ModuleName="Common Problem Troubleshooter"},
               
               //Anti Virus
               new SetupModule{Setup=antiVirus,chkFirst=true,chkSecond=false,chkThird=false, chkForth=true,chkFifth=true,ModuleName="System Scan"},
               new SetupModule{Setup=antiVirus,chkFirst=true,chkSecond=false,chkThird=false, chkForth=true,chkFifth=true,ModuleName="Latest Virus Definitions"},
               new SetupModule{Setup=antiVirus,chkFirst=true,chkSecond=false,chkThird=false, chkForth=true,chkFifth=true,ModuleName="Real Time Monitoring"},
               new SetupModule{Setup=antiVirus,chkFirst=true,chkSecond=false,chkThird=false, chkForth=true,chkFifth=true,ModuleName="Scan And Update Scheduler"},
               
               //FireWall
               new SetupModule{Setup=fireWall,chkFirst=false,chkSecond=false,chkThird=false, chkForth=true,chkFifth=true,ModuleName="Internet Traffic Control"},
               new SetupModule{Setup=fireWall,chkFirst=false,chkSecond=false,chkThird=false, chkForth=true,chkFifth=true,ModuleName="Internet Activity Summary"},
               new SetupModule{Setup=fireWall,chkFirst=false,chkSecond=false,chkThird=false, chkForth=true,chkFifth=true,ModuleName="Application Rule"},
               new SetupModule{Setup=fireWall,chkFirst=false,chkSecond=false,chkThird=false, chkForth=true,chkFifth=true,ModuleName="Adapter Rule"},
               
               //Parental Control
               new SetupModule{Setup=parentalControl,chkFirst=false,chkSecond=false,chkThird=false, chkForth=true,chkFifth=true,ModuleName="Web Control"},
               new SetupModule{Setup=parentalControl,chkFirst=false,chkSecond=false,chkThird=false, chkForth=true,chkFifth=true,ModuleName="Application Control"},
               new SetupModule{Setup=parentalControl,chkFirst=false,chkSecond=false,chkThird=false, chkForth=true,chkFifth=true,ModuleName="Keyword Control"},
               new SetupModule{Setup=parentalControl,chkFirst=false,chkSecond=false,chkThird=false, chkForth=true,chkFifth=true,ModuleName="Category Control"},
               
               //Antispam
               new SetupModule{Setup=antiSpam,chkFirst=false,chkSecond=false,chkThird=false, chkForth=true,chkFifth=true,ModuleName="Spam Sensitivity levels"},
               new SetupModule{Setup=antiSpam,chkFirst=false,chkSecond=false,chkThird=false, chkForth=true,chkFifth=true,ModuleName="Five Active Spam Filters"},
               new SetupModule{Setup=antiSpam,chkFirst=false,chkSecond=false,chkThird=false, chkForth=true,chkFifth=true,ModuleName="Black & White List Management"},
               new SetupModule{Setup=antiSpam,chkFirst=false,chkSecond=false,chkThird=false, chkForth=true,chkFifth=true,ModuleName="Outlook Antispam Toolbar"},
            };

           // Rows stay in list order within each group.
           var collectionView = new ListCollectionView(setupList);

           // The property path reaches through the Setup reference to its Name, so each row is
           // grouped by the text of its group's name.
           var groupDescription = new PropertyGroupDescription("Setup.Name");
           // Naming the groups up front fixes their order to this sequence and keeps a group
           // present even when no row matches it; a row whose Setup.Name isn't listed would add a
           // new group after these.
           groupDescription.GroupNames.Add(computerOptimizer.Name);
           groupDescription.GroupNames.Add(systemTools.Name);
           groupDescription.GroupNames.Add(antiVirus.Name);
           groupDescription.GroupNames.Add(fireWall.Name);
           groupDescription.GroupNames.Add(parentalControl.Name);
           groupDescription.GroupNames.Add(antiSpam.Name);

           collectionView.GroupDescriptions.Add(groupDescription);

           // SubModules and GroupNames are one collection, so a change made through either shows
           // in the other.
           SubModules = groupDescription.GroupNames;
           return collectionView;
       }
   }
}
