// Stand-in for the VSTO runtime (Microsoft.Office.Tools, .Tools.Word, .Tools.Ribbon): the add-in
// base class, the factories and the ribbon designer's components, with only the members called.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.Office.Tools
{
    public class Factory
    {
        public RibbonFactory GetRibbonFactory()
        {
            return new RibbonFactory();
        }
    }

    public class AddInBase : Component
    {
        private readonly IServiceProvider serviceProvider;

        public event EventHandler Startup;
        public event EventHandler Shutdown;

        protected AddInBase(Factory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
        {
            this.serviceProvider = serviceProvider;
        }

        protected virtual void Initialize()
        {
        }

        protected virtual void FinishInitialization()
        {
        }

        protected T GetHostItem<T>(Type type, string primaryCookie)
        {
            return (T)serviceProvider.GetService(type);
        }

        protected virtual void OnStartup()
        {
            if (Startup != null)
            {
                Startup(this, EventArgs.Empty);
            }
        }

        protected virtual void OnShutdown()
        {
            if (Shutdown != null)
            {
                Shutdown(this, EventArgs.Empty);
            }
        }

        // What the VSTO runtime does to the add-in, in its order.
        internal void RunInitialize()
        {
            Initialize();
        }

        internal void RunFinishInitialization()
        {
            FinishInitialization();
        }

        internal void RunShutdown()
        {
            OnShutdown();
        }
    }
}

namespace Microsoft.Office.Tools.Word
{
    public class ApplicationFactory : Factory
    {
    }

    public interface Document
    {
        Microsoft.Office.Interop.Word.ContentControls ContentControls { get; }
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);
    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);

    public class RibbonControlEventArgs : EventArgs
    {
    }

    public class RibbonUIEventArgs : EventArgs
    {
    }

    public class RibbonFactory
    {
        public RibbonTab CreateRibbonTab()
        {
            return new RibbonTab();
        }

        public RibbonGroup CreateRibbonGroup()
        {
            return new RibbonGroup();
        }

        public RibbonButton CreateRibbonButton()
        {
            return new RibbonButton();
        }
    }

    public class RibbonComponent : Component
    {
        public string Name { get; set; }
        public string Label { get; set; }

        /// <summary>
        /// Layout calls do nothing in this stub, unlike VSTO's ribbon components, which defer
        /// layout until ResumeLayout.
        /// </summary>
        public void SuspendLayout()
        {
        }

        public void ResumeLayout(bool performLayout)
        {
        }

        public void PerformLayout()
        {
        }
    }

    public class RibbonBase : RibbonComponent
    {
        public RibbonBase(RibbonFactory factory)
        {
            Factory = factory;
        }

        public RibbonFactory Factory { get; private set; }
        public string RibbonType { get; set; }
        public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();
        public IRibbonUI RibbonUI { get; private set; }
        public event RibbonUIEventHandler Load;

        internal void OnLoad(IRibbonUI ribbonUI)
        {
            RibbonUI = ribbonUI;
            if (Load != null)
            {
                Load(this, new RibbonUIEventArgs());
            }
        }
    }

    public class RibbonTab : RibbonComponent
    {
        public List<RibbonGroup> Groups { get; } = new List<RibbonGroup>();
    }

    public class RibbonGroup : RibbonComponent
    {
        public List<RibbonControl> Items { get; } = new List<RibbonControl>();
    }

    public class RibbonControl : RibbonComponent
    {
    }

    public class RibbonButton : RibbonControl
    {
        public event RibbonControlEventHandler Click;

        internal void OnClick()
        {
            if (Click != null)
            {
                Click(this, new RibbonControlEventArgs());
            }
        }
    }

    public class RibbonSeparator : RibbonControl
    {
    }
}
