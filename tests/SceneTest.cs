using System;
using UnityEngine;
using Xunit;

// The engine stand-in is one per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a new run of the game: no objects, the clock at 0, no saved settings.</summary>
public abstract class SceneTest : IDisposable
{
	protected SceneTest()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
	}

	public void Dispose() { Engine.Reset(); }

	protected static void tick(int frames = 1, Action eachFrame = null)
	{
		for (int i = 0; i < frames; i++)
		{
			Engine.Tick(0.25f);
			eachFrame?.Invoke();
		}
	}

	/// <summary>Puts the car at each angle round the track in turn, a frame each.</summary>
	protected static void drive(GameObject car, params float[] angles)
	{
		foreach (float angle in angles)
		{
			RaceScene.place(car.transform, angle);
			tick();
		}
	}
}
