using System;
using System.IO;
using GALBETEC.StreamingManager;
using Microsoft.Win32;
using Xunit;
using Aft = GALBETEC.StreamingSDK.AFTAreaManage;
using Pad = GALBETEC.StreamingSDK.PADAreaManage;

namespace PenSuite.Tests
{
    // Registers sheet "S1" (page 1.2.3.4) of app "AreaApp"/"AreaCo" with a small AFT and PAD file,
    // through the ApplicationInfo file that the Mono registry (MONO_REGISTRY_PATH) points at.
    public class AreaLookupSheet : IDisposable
    {
        public const string App = "AreaApp", Company = "AreaCo", Sheet = "S1";
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "arealookup-" + Guid.NewGuid().ToString("N"));
        public string AppInfoPath { get { return Path.Combine(Dir, "ApplicationInfo.xml"); } }

        readonly object before;

        public AreaLookupSheet()
        {
            Directory.CreateDirectory(Dir);
            if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Dir, "registry"));
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\IXVONO\GALBETEC\settings"))
                before = key.GetValue("AppInfoManageFilePath");
            PointRegistryAt(AppInfoPath);
            string aft = Path.Combine(Dir, "s1.aft"), pad = Path.Combine(Dir, "s1.pad");
            File.WriteAllText(aft, @"<AFT>
  <app_info><AFDVersion>1.2</AFDVersion><InfoValue>7</InfoValue></app_info>
  <pages><page>
    <Page><address>1.2.3.4</address><name>front</name>
      <layout><height>40</height><width>100</width><top>20</top><left>10</left><name>Name</name><id>1</id><pSEQ>1</pSEQ></layout></Page>
    <Page><address>1.2.3.4</address><name>front</name>
      <layout><height>40</height><width>100</width><top>20</top><left>10</left><name>Other</name><id>2</id><pSEQ>2</pSEQ></layout></Page>
  </page></pages>
</AFT>");
            // The drawing area sits at (50,100) on the page, so "Name" covers x 60..160, y 120..160 in PAD units.
            File.WriteAllText(pad, @"<pad><pages>
  <page address=""1.2.3.4"" name=""front"">
    <layout height=""1000"" width=""800"" image=""front.png""><position top=""100"" left=""50"" name=""d1"" /></layout>
    <drawing_area left=""0"" top=""0"" width=""500"" height=""500"" name=""d1"">
      <user_area left=""10"" top=""20"" width=""100"" height=""40"" name=""Name"" />
    </drawing_area>
  </page>
</pages></pad>");
            ApplicationManager manager = new ApplicationManager();
            manager.RegisterApplication(App, Company, typeof(AreaLookupSheet).Assembly.Location, false);
            Assert.True(manager.AddSheet(App, Company, Sheet, aft, pad));
            Assert.True(manager.AddPageAddress(App, Company, Sheet, "1.2.3.4", true));
        }

        public void PointRegistryAt(string path)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\IXVONO\GALBETEC\settings"))
                key.SetValue("AppInfoManageFilePath", path);
        }

        // A registry folder that was set before the run gets its value back.
        public void Dispose()
        {
            if (before != null) PointRegistryAt((string)before);
            Directory.Delete(Dir, true);
        }
    }

    [CollectionDefinition("AreaLookup")]
    public class AreaLookupCollection : ICollectionFixture<AreaLookupSheet> { }

    [Collection("AreaLookup")]
    public class AreaLookupTests
    {
        readonly AreaLookupSheet sheet;
        public AreaLookupTests(AreaLookupSheet sheet) { this.sheet = sheet; sheet.PointRegistryAt(sheet.AppInfoPath); }

        Aft.AreaManager OpenAft()
        {
            Aft.AreaManager m = new Aft.AreaManager();
            Assert.True(m.Initialize(AreaLookupSheet.App, AreaLookupSheet.Company, AreaLookupSheet.Sheet));
            return m;
        }

        Pad.AreaManager OpenPad()
        {
            Pad.AreaManager m = new Pad.AreaManager();
            Assert.True(m.Initialize(AreaLookupSheet.App, AreaLookupSheet.Company, AreaLookupSheet.Sheet));
            return m;
        }

        [Fact]
        public void AftLookupFindsTheAreasOfARegisteredSheet()
        {
            Aft.AreaManager m = OpenAft();
            Assert.Equal("1.2", m.GetApplicationInfo().AFDVersion);
            Aft.UserArea area = Assert.Single(m.GetUserAreas("1"));
            Assert.Equal(new[] { 10, 20, 110, 60 }, new[] { area.left, area.top, area.right, area.bottom });
            Assert.Equal("Name", Assert.Single(m.CheckUserAreas("1", 50, 40)).name);
            Assert.Empty(m.CheckUserAreas("1", 150, 40));
            Assert.Equal(new[] { "Name", "Other" }, Array.ConvertAll(m.CheckUserAreas(50, 40), a => a.name));
        }

        [Theory]
        [InlineData(Aft.JudgeType.ENABLE_START_POINT, 1)]
        [InlineData(Aft.JudgeType.ENABLE_END_POINT, 0)]
        [InlineData(Aft.JudgeType.ENABLE_ALLSTROKE, 0)]
        [InlineData(Aft.JudgeType.ENABLE_PART, 1)]
        public void AftJudgesAStrokeLeavingTheArea(Aft.JudgeType type, int hits)
        {
            Assert.Equal(hits, OpenAft().CheckUserAreas("1", new[] { 50, 90, 150 }, new[] { 40, 40, 40 }, type).Length);
        }

        [Fact]
        public void AftAllStrokeTakesAStrokeInside()
        {
            Assert.Single(OpenAft().CheckUserAreas("1", new[] { 10, 110 }, new[] { 20, 60 }, Aft.JudgeType.ENABLE_ALLSTROKE));
        }

        [Fact]
        public void AftInitializeFailsOnAFileThatIsNoAftDocument()
        {
            File.WriteAllText(Path.Combine(sheet.Dir, "bad.aft"), "<pad />");
            ApplicationManager manager = new ApplicationManager();
            Assert.True(manager.AddSheet(AreaLookupSheet.App, AreaLookupSheet.Company, "Bad", Path.Combine(sheet.Dir, "bad.aft"), null));
            Assert.True(manager.AddPageAddress(AreaLookupSheet.App, AreaLookupSheet.Company, "Bad", "1.2.3.5", true));
            Assert.False(new Aft.AreaManager().Initialize(AreaLookupSheet.App, AreaLookupSheet.Company, "Bad"));
        }

        [Fact]
        public void PadLookupFindsTheAreasOfARegisteredSheet()
        {
            Pad.AreaManager m = OpenPad();
            Assert.Equal(new[] { "1.2.3.4" }, m.GetPageAddress());
            Pad.UserArea area = Assert.Single(m.GetUserAreas("1.2.3.4"));
            Assert.Equal(new[] { 60, 120, 160, 160 }, new[] { area.correct_left, area.correct_top, area.correct_right, area.correct_bottom });
            Assert.Equal("Name", Assert.Single(m.CheckUserAreas("1.2.3.4", 100 * 8, 140 * 8)).name);
            Assert.Empty(m.CheckUserAreas("1.2.3.4", 200 * 8, 140 * 8));
            Assert.Empty(m.CheckUserAreas("9.2.3.4", 100 * 8, 140 * 8));
        }

        [Theory]
        [InlineData(Pad.JudgeType.ENABLE_START_POINT, 1)]
        [InlineData(Pad.JudgeType.ENABLE_END_POINT, 0)]
        [InlineData(Pad.JudgeType.ENABLE_ALLSTROKE, 0)]
        [InlineData(Pad.JudgeType.ENABLE_PART, 1)]
        public void PadJudgesAStrokeLeavingTheArea(Pad.JudgeType type, int hits)
        {
            Assert.Equal(hits, OpenPad().CheckUserAreas("1.2.3.4", new[] { 800, 1000, 1600 }, new[] { 1120, 1120, 1120 }, type).Length);
        }

        [Fact]
        public void PadAllStrokeTakesAStrokeInside()
        {
            Assert.Single(OpenPad().CheckUserAreas("1.2.3.4", new[] { 480, 1280 }, new[] { 960, 1280 }, Pad.JudgeType.ENABLE_ALLSTROKE));
        }

        [Fact]
        public void BothLookupsReportAnUnreadableApplicationInfoWithTheirTexts()
        {
            sheet.PointRegistryAt(Path.Combine(sheet.Dir, "missing.xml"));
            Exception aft = Assert.ThrowsAny<Exception>(() => new Aft.AreaManager().Initialize("a", "b", "c"));
            Exception pad = Assert.Throws<GALBETEC.StreamingSDK.Exception.AppInstUtilException>(() => new Pad.AreaManager().Initialize("a", "b", "c"));
            Assert.Contains("missing.xml", aft.Message);
            Assert.Contains("missing.xml", pad.Message);
        }
    }
}
