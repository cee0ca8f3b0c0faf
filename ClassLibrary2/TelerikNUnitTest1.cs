/*
 * Drives a Silverlight page in Internet Explorer through the WebAii framework under NUnit. Setup
 * builds and applies fresh settings before each test, teardown cleans up after each test, and the
 * framework is shut down once after the whole fixture. The single test clicks a show button and
 * then a populate button. It then checks that a list inside a window holds three items with three
 * delete buttons.
 */
using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.Controls.AltovaUI.AltovaUserControls;
using ArtOfTest.WebAii.Controls.AOTControls;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Extensions;
using System.Security.Principal;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System.Collections.Generic;
using NUnit.Framework;

namespace ClassLibrary2
{
   [TestFixture]
    public class TelerikNUnitTest1:BaseTest
    {
        [SetUp()]
        public void MyTestInitialize()
        {
            // Every option is set on this settings object first and only takes effect when it is
            // passed to Initialize at the end.
            Settings settings = GetSettings();
            settings.DefaultBrowser = BrowserType.InternetExplorer;
            settings.Web.EnableSilverlight = true;
            settings.ClientReadyTimeout = 50000;
            settings.ExecuteCommandTimeout = 60000;
            settings.ExecutionDelay = 1;
            settings.WaitCheckInterval = 1000;
            // The maximum speed makes simulated mouse moves as fast as possible, so clicks are not
            // slowed by cursor animation.
            settings.SimulatedMouseMoveSpeed = float.MaxValue;
            settings.Web.EnableUILessRequestViewing = false;
            settings.Web.EnableScriptLogging = false;
            settings.Web.KillBrowserProcessOnClose = true;
            settings.Web.LocalWebServer = LocalWebServerType.None;
            settings.Web.EnableSilverlight = true;
            settings.Web.BaseUrl = "http://localhost:62922/index.html";
            settings.QueryEventLogErrorsOnExit = false;
            settings.AnnotateExecution =false;
            settings.AnnotationMode = AnnotationMode.All;
            settings.LogAnnotations = false;
            Initialize(settings);
        }

        [TearDown()]
        public void MyTestCleanUp()
        {
            CleanUp();
        }

        [TestFixtureTearDown()]
        public void FixtureCleanup()
        { ShutDown(); }
        
        [Test()]
        public void WorkingTest()
        {             
            // Silverlight is enabled again on the manager's live settings just before the browser
            // is launched.
            Manager.Settings.EnableSilverlight = true;
            Manager.LaunchNewBrowser();
            // Navigate to the URL          
            ActiveBrowser.NavigateTo("http://localhost:62922/index.html");
            ActiveBrowser.WaitUntilReady();
            ActiveBrowser.RefreshDomTree();

            // Only the first Silverlight application found on the page is used.
            SilverlightApp silverlight = SilverlightAppFinder.SilverlightApps(ActiveBrowser)[0];
            var Show = silverlight.Find.ByName<Button>("showButton");
            Show.User.Click();
            // The window is looked up after the show click, and the list is later searched inside
            // it rather than from the application root.
            RadWindow AWindow = silverlight.Find.ByName<RadWindow>("AWindow");
            var Populate = silverlight.Find.ByName<Button>("populateButton");
            Populate.User.Click();
            try
            {
                var List = AWindow.Find.ByName<ListBox>("Elements");
                Assert.AreEqual(3, List.Items.Count);
                // The list is refreshed after populating so that the search below sees its newly
                // added children.
                List.Refresh();               
                // Every matching button is collected, so the count should equal the item count of
                // three.
                var deleteButtons = List.Find.AllByName<RadButton>("DeleteElementButton");  
                Assert.AreEqual(3, deleteButtons.Count);

                Log.WriteLine("ListBox Items Count :   " + List.Items.Count);
                Log.WriteLine("Delete Buttons Count :   " + deleteButtons.Count);
            }
            catch (TimeoutException te)
            {
                // A TimeoutException is logged, then rethrown so the test fails as an assertion would.
                Log.WriteLine("Listbox : " + te);
                throw;
            }
        }
    }
}
