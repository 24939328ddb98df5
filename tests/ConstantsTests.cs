/*
 * Checks the product name and version figure, and the data-file paths that Constants builds under
 * the APPDATA folder.
 */
using System;
using BriteNia.Base;
using Xunit;

namespace Tests
{
    public class ConstantsTests
    {
        [Fact]
        public void Constants_GiveTheProductFiguresAndThePathsBuiltFromAppData()
        {
            Assert.Equal("BrateNix BriteNia8 2.1.1 Pro", Constants.ProgramFullName);
            Assert.Equal(211, Constants.ProgramVersionInt);
            // Setting this before the paths are read makes the expected paths hold on any machine,
            // whatever its real APPDATA is.
            Environment.SetEnvironmentVariable("APPDATA", @"C:\Users\me\AppData");
            Assert.Equal(@"C:\Users\me\AppData\BrateNix\BriteNia8", Constants.AppDataDir);
            Assert.Equal(@"C:\Users\me\AppData\BrateNix\BriteNia8\logs.txt", Constants.DebugFile);
            Assert.Equal(@"C:\Users\me\AppData\BrateNix\BriteNia8\propshq.hdm", Constants.HidenMessagesFile);
        }
    }
}
