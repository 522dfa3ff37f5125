/*
 * Internal contract for a controller that is started on a job, stopped, and reports whether it is
 * running.
 */
namespace Viewer
  {
  using ZENLARIX.LandXml;

  internal interface IJobController
    {
    #region Methods
    void Start(IJob job);

    void Stop();

    bool IsStarted { get; }
    #endregion
    }
  }
