using Xunit;

public class HostTests {
	[Fact]
	public void HostRunsFramesAndQuits() {
		string output = HostRunner.Run("frames 3\nquit\n");
		Assert.EndsWith("exit 0", output);
	}
}
