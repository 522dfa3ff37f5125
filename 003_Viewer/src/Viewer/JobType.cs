/*
 * Identifies a job's kind. PlaJob returns Pla and TunnelJob returns Tunnel through their Type
 * property.
 */
namespace Viewer
  {
  public enum JobType
    {
    Unknown,
    Dtm,
    Pla,
    Road,
    RoadStrLn,
    RoadCrSec,
    Rail,
    Tunnel
    }
  }
