// Plain stand-in for the model of the host program, which the import fills and which can't be had
// here: it keeps the result folder and the sections that the importer adds, and saves them as one
// PFS text file.
using System.Collections.Generic;
using System.IO;

namespace LANNOLOR.MHydro.Data
{
    public class UndoMgr
    {
        public bool Enabled { get; private set; } = true;

        public void Disable()
        {
            Enabled = false;
        }
    }

    public class RootPfs
    {
        private string resultFolder = "";
        private List<string> lines = new List<string>();

        public bool Importing { get; set; }

        public UndoMgr UndoMgr { get; } = new UndoMgr();

        public void PopulateResultFolder(string subFolder, string folder)
        {
            resultFolder = Path.Combine(folder, subFolder);
        }

        public void AddSection(string name, string[] sectionLines)
        {
            lines.Add("[" + name + "]");
            lines.AddRange(sectionLines);
            lines.Add("EndSect");
        }

        public bool Save(string fileName)
        {
            List<string> file = new List<string>();
            file.Add("[MHydro]");
            file.Add("ResultFolder = '" + resultFolder + "'");
            file.AddRange(lines);
            file.Add("EndSect");
            try
            {
                File.WriteAllLines(fileName, file);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (System.UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}
