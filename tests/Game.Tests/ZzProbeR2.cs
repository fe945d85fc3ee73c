using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class ZzProbeR2
{
	readonly ITestOutputHelper o;
	public ZzProbeR2(ITestOutputHelper o) { this.o = o; }
	[Fact]
	public void Probe()
	{
		EngineHost.Reset();
		GameObject g = new GameObject("t");
		foreach (float y in new float[] { 0, 60, 120, 180, 240, 300, 360, -0.01f, 359.99f })
		{
			g.transform.localEulerAngles = new Vector3(270, y, 0);
			Vector3 v = g.transform.localEulerAngles;
			o.WriteLine(y + " -> " + v.x.ToString("R") + " " + v.y.ToString("R") + " " + v.z.ToString("R"));
		}
	}
}
