using System;
using System.Drawing;
using System.Windows.Forms;
using TunnelEditor.Properties;
using TunnelEditor.GUI;

namespace TunnelEditor
{
    /// <summary>
    /// Configures the UI and begins the main processing loop.
    /// </summary>
    public class ApplicationController : IDisposable
    {
        /// <summary>
        /// Form associated with this application.
        /// </summary>
        private Form _form;
        /// <summary>
        /// Gets the associated forms for this application.
        /// </summary>
        public Form Form
        {
            get { return _form; }
        }

        /// <summary>
        /// Main MVC Controller for the task view.
        /// </summary>
        private MainController _controller;
        /// <summary>
        /// Gets the main MVC controller.
        /// </summary>
        public MainController Controller
        {
            get { return _controller; }
        }

        /// <summary>
        /// Gets the ResourceManager for the application.
        /// </summary>
        public static System.Resources.ResourceManager ResourceManager
        {
            get { return D2F.Tunnel.ResourceManager; }
        }

        #region Stand alone mode methods.
        /// <summary>
        /// Entry point of rhe program.
        /// </summary>
        /// <param name="args">Arguments from command line.</param>
        [STAThread]
        private static void Main(string[] args)
        {
            // Allow to test the Tokens but not continue the execution.
            for (int index = 0; index < args.GetLength(0); index++)
            {
                var param = args[index];
                if (String.Equals(param, "--TokensTest", StringComparison.OrdinalIgnoreCase))
                {
                    var fileName = String.Empty;
                    // The index is advanced here, so the file name argument is not checked again
                    // as a switch.
                    if ((index = index + 1) < args.GetLength(0))
                    {
                        fileName = args[index];
                        D2F.Tests.Test(fileName);
                        return;
                    }
                }
            }
            var ctrl = new ApplicationController();

            ctrl.Init();
            ctrl.Run();
            ctrl.End();
        }

        /// <summary>
        /// Initializes the visual style of the application.
        /// </summary>
        protected void Init()
        {
            // Set the visual style.
            Application.EnableVisualStyles();
            // This must run before any window is created, or Windows Forms throws.
            Application.SetCompatibleTextRenderingDefault(false);
        }

        /// <summary>
        /// Creates the main task view and controller and runs the Windows Forms
        /// _message loop.
        /// </summary>
        protected void Run()
        {
            // Create the view and the corresponding controller.
            _controller = new MainController();
            _controller.Model = new TunnelModel();
            _controller.MainForm = new GUI.MainForm(_controller);
            // New() runs after the model and form are assigned, because it works on both.
            _controller.New();

            _form = _controller.MainForm;

            // Run
            Application.Run(_controller.MainForm);
        }

        /// <summary>
        /// End the application controller.
        /// </summary>
        protected void End()
        {
        }
        #endregion

        #region Dll mode methods.
        /// <summary>
        /// Entry point consuming from applications that use the Dll as library.
        /// </summary>
        /// <param name="designModel">DesignModel insance from host application.</param>
        /// <param name="formLocation">Form location.</param>
        /// <param name="formSize">Form size.</param>
        public void DllEntry(DesignModel designModel, Point formLocation, Size formSize)
        {
            // Create the view and the corresponding controller.
            _controller = new MainController();
            _controller.Model = new TunnelModel();
            _controller.MainForm = new GUI.MainForm(_controller);
            _controller.New();

            // The host's design replaces the one made by New(), so the form edits the host's
            // object directly.
            _controller.Model.DesignModel = designModel;

            _form = _controller.MainForm;
            // An empty Point or Size keeps the form's default placement or size.
            if (!formLocation.IsEmpty)
            {
                _form.StartPosition = FormStartPosition.Manual;
                _form.Location = formLocation;
            }
            if (!formSize.IsEmpty)
            {
                _form.Size = formSize;
            }

            // A host design that already has theoretical profiles opens on the overview.
            if (designModel.TheoreticalProfilesCollection.Count > 0)
            {
                _controller.ShowProfilesOverview();
            }
        }
        #endregion

        #region IDisposable implamentation.
        /// <summary>
        /// Gets a value indicating whether this object has been disposed.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Public implementation of Dispose pattern.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Protected implementation of Dispose pattern.
        /// </summary>
        /// <param name="disposing">
        /// If true, dispose all managed resources.
        /// The call comes from the Dispose method.
        /// If false, call comes from the finalizator.
        /// </param>
        private void Dispose(bool disposing)
        {
            // Settings are saved at most once, whether disposal is explicit or comes from the
            // finalizer.
            if (!this._disposed)
            {
                Settings.Default.Save();
                if (disposing && this._form != null)
                {
                    // Managed objects such as the form are only touched when disposing is true; in
                    // the finalizer they may already be gone.
                    _form.Dispose();
                }
            }

            _disposed = true;
        }

        /// <summary>
        /// Finailizator, in charge of release unmanagement resources.
        /// Only is called by the GC.
        /// </summary>
        ~ApplicationController()
        {
            Dispose(false);
        }
        #endregion
    }
}
