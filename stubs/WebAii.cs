// Stand-in for the browser-automation framework, which no registry serves, written from the fixture's
// calls alone: it drives headless Chromium through ChromeDriver and finds elements by name attribute.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ArtOfTest.WebAii.Core;
using NUnit.Framework;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;

namespace ArtOfTest.WebAii.Extensions { }
namespace ArtOfTest.WebAii.Controls.HtmlControls { }
namespace ArtOfTest.WebAii.Controls.AOTControls { }
namespace ArtOfTest.WebAii.Controls.AltovaUI.AltovaUserControls { }

namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// This stub's BrowserType holds only InternetExplorer, whereas the framework's enum also names
    /// other browsers such as Firefox and Chrome.
    /// </summary>
    public enum BrowserType { InternetExplorer }

    public enum LocalWebServerType { None }

    public enum AnnotationMode { All }

    public class WebSettings
    {
        public bool EnableSilverlight, EnableUILessRequestViewing, EnableScriptLogging, KillBrowserProcessOnClose;
        public LocalWebServerType LocalWebServer;
        public string BaseUrl;
    }

    public class Settings
    {
        public BrowserType DefaultBrowser;
        public int ClientReadyTimeout, ExecuteCommandTimeout, ExecutionDelay, WaitCheckInterval;
        public float SimulatedMouseMoveSpeed;
        public bool EnableSilverlight, QueryEventLogErrorsOnExit, AnnotateExecution, LogAnnotations;
        public AnnotationMode AnnotationMode;
        public WebSettings Web = new WebSettings();

        // Asks until the condition holds, every WaitCheckInterval ms, for up to timeout ms.
        internal void WaitFor(Func<bool> condition, int timeout, string what)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeout);
            while (!condition())
            {
                if (DateTime.Now >= end)
                {
                    throw new TimeoutException(what + " not found in " + timeout + " ms");
                }
                Thread.Sleep(WaitCheckInterval);
            }
        }
    }

    public class Log
    {
        public void WriteLine(string message) => TestContext.WriteLine(message);
    }

    public class Browser
    {
        internal IWebDriver Driver;
        internal Settings Settings;

        public void NavigateTo(string url) => Driver.Navigate().GoToUrl(url);

        public void WaitUntilReady()
        {
            Settings.WaitFor(() => "complete".Equals(((IJavaScriptExecutor)Driver).ExecuteScript("return document.readyState")),
                Settings.ClientReadyTimeout, "a loaded page");
        }

        // Finds read the live page, so there is no copy of the DOM to refresh.
        public void RefreshDomTree()
        {
        }
    }

    public class Manager
    {
        public Settings Settings { get; internal set; }

        public Browser ActiveBrowser { get; private set; }

        // Chromium stands in for whatever DefaultBrowser names.
        public void LaunchNewBrowser()
        {
            var options = new ChromeOptions { BinaryLocation = "/usr/bin/chromium" };
            options.AddArguments("--headless", "--no-sandbox", "--disable-gpu", "--disable-background-networking",
                "--disable-component-update", "--disable-sync", "--no-first-run");
            var service = ChromeDriverService.CreateDefaultService("/usr/bin", "chromedriver");
            ActiveBrowser = new Browser { Driver = new ChromeDriver(service, options), Settings = Settings };
        }

        internal void CloseBrowser()
        {
            ActiveBrowser?.Driver.Quit();
            ActiveBrowser = null;
        }
    }
}

namespace ArtOfTest.WebAii.TestTemplates
{
    public class BaseTest
    {
        public Manager Manager { get; private set; }

        public Browser ActiveBrowser => Manager.ActiveBrowser;

        public Log Log { get; } = new Log();

        /// <summary>
        /// Here GetSettings returns a new Settings whose numbers are all zero and whose flags are
        /// all false, unlike the framework, which fills in its configured defaults.
        /// </summary>
        public Settings GetSettings() => new Settings();

        public void Initialize(Settings settings) => Manager = new Manager { Settings = settings };

        // Closes the browser launched for the test.
        public void CleanUp() => Manager.CloseBrowser();

        // Ends the manager, closing any browser still open.
        public void ShutDown() => Manager?.CloseBrowser();
    }
}

namespace ArtOfTest.WebAii.Silverlight
{
    public class FrameworkElement
    {
        internal IWebElement Element;
        internal Settings Settings;

        public Find Find => new Find(Element, Settings);

        public UserActions User => new UserActions { Element = Element };
    }

    public class UserActions
    {
        internal IWebElement Element;

        public void Click() => Element.Click();
    }

    public class Find
    {
        private readonly ISearchContext _root;
        private readonly Settings _settings;

        internal Find(ISearchContext root, Settings settings)
        {
            _root = root;
            _settings = settings;
        }

        public T ByName<T>(string name) where T : FrameworkElement, new()
        {
            IList<T> found = null;
            // This stub's ByName waits for elements whose HTML name attribute matches and returns
            // the first one, whereas the framework searches the Silverlight visual tree by each
            // element's Name.
            _settings.WaitFor(() => (found = AllByName<T>(name)).Count > 0, _settings.ExecuteCommandTimeout, "'" + name + "'");
            return found[0];
        }

        public IList<T> AllByName<T>(string name) where T : FrameworkElement, new() => All<T>(By.Name(name));

        internal IList<T> All<T>(By by) where T : FrameworkElement, new()
        {
            return _root.FindElements(by).Select(e => new T { Element = e, Settings = _settings }).ToList();
        }
    }

    public class SilverlightApp : FrameworkElement { }

    public static class SilverlightAppFinder
    {
        public static IList<SilverlightApp> SilverlightApps(Browser browser)
        {
            return new Find(browser.Driver, browser.Settings).All<SilverlightApp>(By.CssSelector("object[type^='application/x-silverlight']"));
        }
    }
}

namespace ArtOfTest.WebAii.Silverlight.UI
{
    public class Button : FrameworkElement { }

    public class ListBox : FrameworkElement
    {
        public IList<FrameworkElement> Items => Find.All<FrameworkElement>(By.XPath("./*"));

        // Items and finds read the live list, so there is nothing held to refresh.
        public void Refresh()
        {
        }
    }
}

namespace Telerik.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Silverlight;

    public class RadWindow : FrameworkElement { }

    public class RadButton : FrameworkElement { }
}
