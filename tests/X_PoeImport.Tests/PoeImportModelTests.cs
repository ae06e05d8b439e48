using Xunit;

namespace PoeImport.Tests
{
	/// <summary>
	/// The model's rules that don't pass the dispatcher, which never returns under Mono.
	/// </summary>
	public class PoeImportModelTests
	{
		[Fact]
		public void FailedDuringRunningImportLeavesItRunningFailed()
		{
			PoeImportModel model = new PoeImportModel();
			model.State = PoeImportState.running;

			model.Failed("INVALIDARCHIVE");

			// Not running any more, so Execute ends the import finished_failed.
			Assert.Equal(PoeImportState.running_failed, model.State);
		}

		[Fact]
		public void QueryOverwriteWithNobodySubscribedKeepsTheFile()
		{
			Assert.False(new PoeImportModel().QueryOverwrite("project.axp"));
		}
	}
}
