using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene, released input and a fixed random seed.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Clear();
        Random.InitState(7);
        PlayerMovement.hitframe = false;
    }

    protected static void AssertNear(Vector3 expected, Vector3 actual, float precision = 1e-3f)
    {
        Assert.True(Vector3.Distance(expected, actual) < precision, $"expected {expected}, got {actual}");
    }
}
