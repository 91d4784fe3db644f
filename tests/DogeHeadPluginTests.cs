using System.Linq;
using DogeHead;
using UnityEngine;
using Xunit;
using YAPYAP;

/// <summary>
/// One class, so that the tests, which share the plugin's static state, never run in parallel.
/// </summary>
public class DogeHeadPluginTests
{
    /// <summary>
    /// The exact localPosition expected on CL-Hat-01 after spawning. Vector3 uses default struct
    /// equality, so every float must match exactly.
    /// </summary>
    private static readonly Vector3 RaisedHat = new Vector3(2.858585e-09f, 0.2772853f, 0.01191075f);

    static DogeHeadPluginTests()
    {
        // As the loader adds it, once: every Awake patches again.
        new GameObject("BepInEx_Manager").AddComponent<DogeHeadPlugin>();
    }

    [Fact]
    public void StartKeepsDogeHatFromBundleBesideDll()
    {
        Assert.Equal("DogeHat", DogeHeadPlugin.DogeHatPrefab.name);
        Assert.Equal(HideFlags.HideAndDontSave, DogeHeadPlugin.DogeHatPrefab.hideFlags);
    }

    [Fact]
    public void SpawnPutsShadedModelOnHeadAndRaisesHat()
    {
        Pawn pawn = Game.Spawn("Pawn");
        pawn.PawnMaterial.OnStartClient();
        // Assert.Single also fails if spawning put more than one model on the pawn.
        GameObject model = Assert.Single(pawn.GetComponentsInChildren<DogeHeadBehaviour>()).gameObject;
        Assert.Equal("DogeHat", model.name);
        Assert.Same(Find(pawn, "CH-Head"), model.transform.parent);
        Assert.Equal(new Vector3(0.008522647f, 0.1332733f, 0.0833087f), model.transform.localPosition);
        Shader body = pawn.PawnMaterial.rendererSetups[0].targetRenderer.sharedMaterial.shader;
        Assert.Same(body, Shader(model));
        // The prefab keeps its own shader, so the body shader went only to the clone's material.
        Assert.NotSame(body, Shader(DogeHeadPlugin.DogeHatPrefab));
        Assert.Equal(RaisedHat, Find(pawn, "CL-Hat-01").localPosition);
    }

    [Fact]
    public void ModelFollowsSyncedVisibilityAndHidesWhilePolymorphed()
    {
        Pawn pawn = Game.Spawn("Pawn");
        pawn.PawnMaterial.OnStartClient();
        // The renderer is captured once; each RunFrame below runs Update on every live behaviour,
        // including those left from other tests.
        Renderer model = pawn.GetComponentsInChildren<DogeHeadBehaviour>()[0].GetComponentsInChildren<Renderer>()[0];
        pawn.PawnMaterial.NetworksyncedVisibility = false;
        MonoBehaviour.RunFrame();
        Assert.False(model.enabled);
        pawn.PawnMaterial.NetworksyncedVisibility = true;
        MonoBehaviour.RunFrame();
        Assert.True(model.enabled);
        pawn.IsPolymorphed = true;
        MonoBehaviour.RunFrame();
        Assert.False(model.enabled);
    }

    [Fact]
    public void SpawnSkipsOnlyWhatIsMissing()
    {
        GameObject prefab = DogeHeadPlugin.DogeHatPrefab;
        Pawn bare = Game.Spawn("No prefab");
        // With no prefab, spawning must add no model but still raise the hat.
        DogeHeadPlugin.DogeHatPrefab = null;
        try
        {
            bare.PawnMaterial.OnStartClient();
        }
        finally
        {
            DogeHeadPlugin.DogeHatPrefab = prefab;
        }
        Assert.Empty(bare.GetComponentsInChildren<DogeHeadBehaviour>());
        Assert.Equal(RaisedHat, Find(bare, "CL-Hat-01").localPosition);

        Pawn headless = Game.Spawn("No head");
        // Renaming the head bone leaves no transform named CH-Head for the model.
        Find(headless, "CH-Head").name = "CH-Neck";
        headless.PawnMaterial.OnStartClient();
        Assert.Empty(headless.GetComponentsInChildren<DogeHeadBehaviour>());

        Pawn unshaded = Game.Spawn("No renderer setups");
        unshaded.PawnMaterial.rendererSetups = null;
        unshaded.PawnMaterial.OnStartClient();
        // Without renderer setups, the clone keeps the prefab's shader.
        Assert.Same(Shader(prefab), Shader(unshaded.GetComponentsInChildren<DogeHeadBehaviour>()[0].gameObject));
    }

    [Fact]
    public void ModelWithoutPawnIsLeftAlone()
    {
        // A null parent leaves no pawn above the model, so after a frame the renderer must stay
        // disabled as set here.
        GameObject model = Object.Instantiate(DogeHeadPlugin.DogeHatPrefab, null);
        Renderer renderer = model.GetComponentsInChildren<Renderer>()[0];
        renderer.enabled = false;
        model.AddComponent<DogeHeadBehaviour>();
        MonoBehaviour.RunFrame();
        Assert.False(renderer.enabled);
    }

    /// <summary>
    /// Single throws if the name is missing or repeated in the pawn.
    /// </summary>
    private static Transform Find(Pawn pawn, string name) => pawn.GetComponentsInChildren<Transform>().Single(t => t.name == name);

    private static Shader Shader(GameObject model) => model.GetComponentsInChildren<Renderer>()[0].sharedMaterial.shader;
}
