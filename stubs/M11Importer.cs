// Plain stand-in for the importer of legacy files of the host program, which can't be had here: it
// checks that a legacy PFS file holds sections that all close, and adds its lines to the model as
// one section.
using System.IO;
using LANNOLOR.MHydro.Data;

namespace LANNOLOR.MHydro.Import.FromM11
{
    public class M11Importer
    {
        private RootPfs rootPfs;

        public M11Importer(RootPfs rootPfs)
        {
            this.rootPfs = rootPfs;
        }

        public bool Import_Sim11File(string fileName, bool importReferencedFiles, ref string log)
        {
            return Import(fileName, "Simulation", ref log);
        }

        public bool Import_NetWorkFile(string fileName, ref string log)
        {
            return Import(fileName, "Network", ref log);
        }

        public bool Import_EcoLabFile(string fileName, ref string log)
        {
            return Import(fileName, "EcoLab", ref log);
        }

        private bool Import(string fileName, string sectionName, ref string log)
        {
            string[] lines = File.ReadAllLines(fileName);
            int sections = 0;
            int open = 0;
            foreach (string line in lines)
            {
                string text = line.Split("//")[0].Trim();
                if (text.StartsWith("["))
                {
                    sections++;
                    open++;
                }
                else if (text.StartsWith("EndSect"))
                {
                    open--;
                    if (open < 0)
                    {
                        break;
                    }
                }
            }
            if (sections == 0 || open != 0)
            {
                log = fileName + ": refused, " + (open != 0 ? "its sections don't close" : "it holds no section");
                return false;
            }
            rootPfs.AddSection(sectionName, lines);
            log = fileName + ": " + sections + " sections imported";
            return true;
        }
    }
}
