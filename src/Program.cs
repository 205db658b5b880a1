/*
 * Command-line entry point that imports one legacy model file into a MIKE HYDRO file. It checks
 * the arguments, builds a RootPfs with importing on and undo off, and chooses an M11Importer
 * method by the legacy file's extension. The importer fills the RootPfs and returns a log that is
 * echoed to the console, and the RootPfs is then saved under the second argument. The exit code is
 * 1 for bad input or an exception, and otherwise adds 2 for a failed save and 4 for a failed
 * import.
 */
using System;
using System.IO;
using LANNOLOR.MHydro.Import.FromM11;
using LANNOLOR.MHydro.Data;

namespace LANNOLOR.MHydro.Import.Application
{
    class Program
    {
        static void Main(string[] args)
        {
            // Exactly two arguments are required. Any other count prints usage and exits with code
            // 1 before any file is touched.
            if (args.GetLength(0) != 2)
            {
                Console.WriteLine("Invalid number of arguments");
                Console.WriteLine("Usage:\nLANNOLOR.MHydro.Import.Application.exe  <legacy file>  <MIKE HYDRO file>");
                Environment.Exit(1);
            }

            string legacyFileName;
            string mikehydroFileName;
            bool importSuccess = false;
            string importLog = null;
            try
            {
                legacyFileName = args[0];
                mikehydroFileName = args[1];

                if (!File.Exists(legacyFileName))
                {
                    Console.WriteLine("The legacy file doesn't exist:\n" + Path.GetFullPath(legacyFileName));
                    Environment.Exit(1);
                }

                importSuccess = true;
                RootPfs rootPfs = new RootPfs();
                // The Importing flag stays set through both the import and the save, and is
                // cleared only after Save returns.
                rootPfs.Importing = true;
                rootPfs.UndoMgr.Disable();
                // The extension is lowercased before comparing, so Model.SIM11 also takes this
                // branch.
                if (Path.GetExtension(legacyFileName).ToLower() == ".sim11")
                {
                    M11Importer simImporter = new M11Importer(rootPfs);
                    importSuccess = simImporter.Import_Sim11File(legacyFileName, true, ref importLog);
                    if (!string.IsNullOrEmpty(importLog.Trim()))
                    {
                        Console.WriteLine(importLog);
                    }
                }
                else if (Path.GetExtension(legacyFileName).ToLower() == ".nwk11")
                {
                    M11Importer networkImporter = new M11Importer(rootPfs);
                    importSuccess = networkImporter.Import_NetWorkFile(legacyFileName, ref importLog);
                    if (!string.IsNullOrEmpty(importLog.Trim()))
                    {
                        Console.WriteLine(importLog);
                    }
                }
                else
                    if (Path.GetExtension(legacyFileName).ToLower() == ".ecolab11")
                    {
                        M11Importer ecoLabImporter = new M11Importer(rootPfs);
                        importSuccess = ecoLabImporter.Import_EcoLabFile(legacyFileName, ref importLog);
                        if (!string.IsNullOrEmpty(importLog.Trim()))
                        {
                            Console.WriteLine(importLog);
                        }
                    }
                    else
                    {
                        Console.WriteLine("Unsupported file extension of the legacy file !");
                        Environment.Exit(1);
                    }

                // The first argument is empty, and the second is the full path of the output file
                // itself.
                string resultFolder = Path.GetFullPath(mikehydroFileName);
                rootPfs.PopulateResultFolder("", resultFolder);

                bool saveSuccess = rootPfs.Save(mikehydroFileName);
                rootPfs.Importing = false;

                if (!saveSuccess)
                {
                    Console.WriteLine("Failure:\nUnable to save the MIKE HYDRO file: \n{0}", mikehydroFileName);
                }
                // The failure values add up. A failed save plus a failed import gives 2 + 4 = 6,
                // and full success gives 0.
                int errorCode = 0;
                if (!saveSuccess)
                {
                    errorCode += 2;
                }
                if (!importSuccess)
                {
                    errorCode += 4;
                }
                Environment.Exit(errorCode);
            }
            catch (Exception ex)
            {
                // Any exception here ends the run with exit code 1, so the 2 and 4 codes are not
                // reported in that case.
                Console.WriteLine(ex.Message);
                Environment.Exit(1);
            }
        }
    }
}
