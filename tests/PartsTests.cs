using System;
using UnityEngine;
using Xunit;

public class PartsTests : GameTest
{
	static Vector3 Scale(string name) { return Obj(name).transform.localScale; }
	/// <summary>
	/// Maps Euler angles from 0–360 to −180–180, so small backward tilts compare as negatives.
	/// </summary>
	static float Angle(float a) { return a > 180 ? a - 360 : a; }

	[Fact]
	public void MenuPartsLoopByTag()
	{
		Start();
		Do("wait 0.5");
		// Half a second in, x is stretched; a second later x is back to 1 and y is stretched.
		Assert.InRange(Scale("ButtonStartGame").x, 1.1f, 1.15f);
		Assert.Equal(1, Scale("ButtonStartGame").y);
		Do("wait 1");
		Assert.Equal(1, Scale("ButtonStartGame").x);
		Assert.InRange(Scale("ButtonStartGame").y, 1.1f, 1.15f);
		Assert.InRange(Scale("Title").x, 265, 275);
		Assert.Equal(0, Angle(Obj("ButtonXinshouOpen").transform.eulerAngles.z), 2);
		Do("wait 1.5");
		Assert.InRange(Scale("Title").x, 249, 252);
		Do("wait 0.2");
		Assert.InRange(Angle(Obj("ButtonXinshouOpen").transform.eulerAngles.z), -26, -20);
		Do("wait 1.3");
		Assert.InRange(Scale("Title").x, 265, 275);
		Find<GUICamera>().ButtonTask();
		Do("wait 1.4");
		Assert.InRange(Scale("ButtonTaskClose").x, 1.08f, 1.12f);
		Assert.Equal(1, Scale("ButtonTaskClose").y);
		string[] mouse = { "OnMouseEnter", "OnMouseDown", "OnMouseUp", "OnMouseExit" };
		float[] scales = new float[mouse.Length];
		for (int i = 0; i < mouse.Length; i++)
		{
			Obj("ButtonStartGame").SendMessage(mouse[i]);
			scales[i] = Scale("ButtonStartGame").x;
		}
		// Enter grows the button to 1.2, down shrinks it to 0.8, up gives 1.2 again, and exit
		// restores 1.
		Assert.Equal(new[] { 1.2f, 0.8f, 1.2f, 1f }, scales);
	}

	[Theory, InlineData("1"), InlineData("0")]
	public void PurchaseButtonsPulseOnlyWhenNoTest(string noTest)
	{
		Environment.SetEnvironmentVariable("get_NoTest", noTest);
		Start();
		Do("wait 0.5", "click ButtonShopOpen", "wait 0.05");
		Assert.Equal(noTest == "1", Scale("Pay8").x > 1.03f);
	}

	[Fact]
	public void ShopModelsSpinAndShowSpinsBack()
	{
		Start();
		Do("click ButtonSelectPlayerOpen", "wait 1");
		Transform model = Obj("Model").transform;
		Assert.Equal(30, model.eulerAngles.y, 0);
		ZRotation spin = model.GetComponent<ZRotation>();
		spin.StartShow(0.5f, 90);
		Do("wait 0.3");
		// Starting the show again mid-show still reaches about 90° and then returns to the
		// identity rotation.
		spin.StartShow(0.5f, 90);
		Do("wait 0.4");
		Assert.InRange(model.eulerAngles.y, 88, 96);
		Do("wait 0.2", "wait 0.5");
		Assert.Equal(Quaternion.identity, model.rotation);
	}

	[Fact]
	public void BackgroundQuadHasItsSizeAndMirrorsInEditorMode()
	{
		Start();
		ZMesh quad = Find<ZMesh>();
		Func<Mesh> mesh = () => quad.GetComponent<MeshFilter>().mesh;
		Assert.Equal(new[] { new Vector3(-2, 1, 0), new Vector3(2, 1, 0), new Vector3(2, -1, 0), new Vector3(-2, -1, 0) }, mesh().vertices);
		Assert.Equal(new[] { new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0), new Vector2(0, 0) }, mesh().uv);
		Assert.Equal(new[] { 0, 1, 2, 2, 3, 0 }, mesh().triangles);
		quad.isReverse = true;
		quad.size = new Vector2(3, 0.5f);
		Do("wait 0.1");
		// Outside editor mode, neither the new size nor isReverse rebuilds the mesh.
		Assert.Equal(2, mesh().vertices[1].x);
		quad.isEditorMode = true;
		Do("wait 0.1");
		Assert.Equal(new[] { new Vector3(-3, 0.5f, 0), new Vector3(3, 0.5f, 0), new Vector3(3, -0.5f, 0), new Vector3(-3, -0.5f, 0) }, mesh().vertices);
		// Reversing swaps u, mirroring the texture left to right.
		Assert.Equal(new[] { new Vector2(1, 1), new Vector2(0, 1), new Vector2(0, 0), new Vector2(1, 0) }, mesh().uv);
		Assert.Equal(new[] { 0, 1, 2, 2, 3, 0 }, mesh().triangles);
	}

	[Theory, InlineData(1f), InlineData(0f)]
	public void TweensBlendOverTheirDuration(float d)
	{
		Start();
		GameObject go = new GameObject("T");
		go.transform.localPosition = new Vector3(2, 0, 0);
		AudioSource audio = go.AddComponent<AudioSource>();
		// A duration of 0 jumps straight to the end values.
		TweenPosition.Begin(go, d, new Vector3(10, 0, 0));
		TweenRotation.Begin(go, d, Quaternion.Euler(0, 90, 0));
		TweenOrthoSize.Begin(go, d, 3);
		TweenVolume.Begin(go, d, 0);
		Action<float> at = f =>
		{
			Assert.Equal(2 + 8 * f, go.transform.localPosition.x, 3);
			Assert.Equal(90 * f, go.transform.eulerAngles.y, 1);
			Assert.Equal(5 - 2 * f, go.GetComponent<Camera>().orthographicSize, 3);
			Assert.Equal(1 - f, audio.volume, 3);
			// The volume tween disables the source only once it reaches its end.
			Assert.Equal(f < 1, audio.enabled);
		};
		if (d > 0) { Do("wait 0.5"); at(0.5f); Do("wait 0.5"); }
		at(1);
	}

	[Fact]
	public void PrefsArraysRoundTripWithDefaults()
	{
		Start();
		Assert.True(PlayerPrefsExtend.SetIntArray("i", 1, -2, 3));
		Assert.Equal(new[] { 1, -2, 3 }, PlayerPrefsExtend.GetIntArray("i", 0, 10));
		Assert.True(PlayerPrefsExtend.SetFloatArray("f", 1.5f, -0.25f));
		Assert.Equal(new[] { 1.5f, -0.25f }, PlayerPrefsExtend.GetFloatArray("f", 0, 10));
		Assert.True(PlayerPrefsExtend.SetBoolArray("b", true, false));
		Assert.Equal(new[] { true, false }, PlayerPrefsExtend.GetBoolArray("b", true, 10));
		Assert.True(PlayerPrefsExtend.SetStringArray("s", "a b", "c"));
		Assert.Equal(new[] { "a b", "c" }, PlayerPrefsExtend.GetStringArray("s", "", 10));
		Assert.True(PlayerPrefsExtend.SetVector3("v", new Vector3(1, 2.5f, -3)));
		Assert.Equal(new Vector3(1, 2.5f, -3), PlayerPrefsExtend.GetVector3("v"));
		// A missing key gives the default repeated to the requested length.
		Assert.Equal(new[] { 7, 7, 7 }, PlayerPrefsExtend.GetIntArray("m", 7, 3));
	}
}
