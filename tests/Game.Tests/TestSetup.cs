using System.IO;
using System.Reflection;
using Xunit;
using Xunit.Sdk;

// the game keeps its state in statics, as Unity games do: tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]
// each test starts on a fresh install: no profiles or saves of an earlier test
[assembly: FreshInstall]

class FreshInstall : BeforeAfterTestAttribute
{
	public override void Before(MethodInfo test)
	{
		if (Directory.Exists(SaveLoad.SavePath)) Directory.Delete(SaveLoad.SavePath, true);
		PreviewLabs.PlayerPrefs.DeleteAll();
	}
}
