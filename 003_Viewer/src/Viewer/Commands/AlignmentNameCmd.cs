/*
 * Renames an XmlAlignment and records the header change in the job's modification list. Execute
 * does nothing when the new name equals the current one, so an unchanged name records no header
 * change.
 */
using System;
using ZENLARIX;
using ZENLARIX.LandXml;

namespace Viewer.Commands
{
	/// <summary>
	/// Renames an alignment and records the header change in the job.
	/// </summary>
	public class AlignmentNameCmd : ICommand
	{
		#region fields
		private IJob _Job;
		private XmlAlignment _Alg;
		private string _NewName = String.Empty;
		#endregion fields

		public AlignmentNameCmd(IJob job, XmlAlignment alg, String newName)
		{
			if (job == null)
			{
				throw new ArgumentNullException("job");
			}
			if (alg == null)
			{
				throw new ArgumentNullException("alignment");
			}

			_Job = job;
			_Alg = alg;
			_NewName = newName;
		}

		#region ICommand Members

		public void Execute()
		{
			if (_NewName != _Alg.Name)
			{
				_Alg.Name = _NewName;
				_Job.Modifications.ReplaceElementHeader(_Alg);
			}
		}

		#endregion
	}
}
