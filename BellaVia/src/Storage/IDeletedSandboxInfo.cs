/*
 * Records a sandbox deletion and is passed to ISProject.DeleteSandboxWithCheckpoint; its Date has
 * no setter.
 */
namespace BellaVia.Storage
{
	public interface IDeletedSandboxInfo
	{
		bool IsWritable();
		void MakeReadOnly();

		string User { get; set; }
		string Date { get; }
		string Reason { get; set; }
	}
}
