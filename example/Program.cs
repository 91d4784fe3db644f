// The start: does the loader's part (adds the plugin) and the game's (spawns two pawns and runs
// frames), and prints what a player would see.
using System;
using System.Linq;
using DogeHead;
using UnityEngine;
using YAPYAP;

new GameObject("BepInEx_Manager").AddComponent<DogeHeadPlugin>();

Pawn[] pawns = { Game.Spawn("Pawn 1"), Game.Spawn("Pawn 2") };
foreach (Pawn pawn in pawns)
{
    // As the network layer does when the pawn spawns on the client.
    pawn.PawnMaterial.OnStartClient();
    Transform[] bones = pawn.GetComponentsInChildren<Transform>();
    Transform model = bones.FirstOrDefault(t => t.parent?.name == "CH-Head");
    Console.WriteLine($"{pawn.name}: {model?.name ?? "nothing"} on CH-Head at {model?.localPosition}, shader {model?.GetComponentsInChildren<Renderer>()[0].material.shader.name}");
    Console.WriteLine($"{pawn.name}: CL-Hat-01 at {bones.First(t => t.name == "CL-Hat-01").localPosition}");
}

string[] frames = { "visible", "hidden", "polymorphed", "visible again" };
foreach (string frame in frames)
{
    pawns[1].PawnMaterial.NetworksyncedVisibility = frame != "hidden";
    pawns[1].IsPolymorphed = frame == "polymorphed";
    MonoBehaviour.RunFrame();
    foreach (Pawn pawn in pawns)
    {
        bool shown = pawn.GetComponentsInChildren<DogeHeadBehaviour>()[0].GetComponentsInChildren<Renderer>()[0].enabled;
        Console.WriteLine($"frame, {pawns[1].name} {frame}: {pawn.name} model {(shown ? "shown" : "hidden")}");
    }
}

/// <summary>
/// The game's part: builds a pawn as the game does, before it starts on the client.
/// </summary>
public static class Game
{
    public static Pawn Spawn(string name)
    {
        GameObject root = new GameObject(name);
        Pawn pawn = root.AddComponent<Pawn>();
        pawn.PawnMaterial = root.AddComponent<PawnMaterial>();
        Renderer body = Child(root.transform, "Body").gameObject.AddComponent<Renderer>();
        body.sharedMaterial = new Material(new Shader { name = "Pawn/Toon" });
        pawn.PawnMaterial.rendererSetups = new[] { new PawnMaterial.RendererSetup { targetRenderer = body } };
        Child(Child(root.transform, "CH-Spine"), "CH-Head");
        Child(root.transform, "CL-Hat-01");
        return pawn;
    }

    private static Transform Child(Component parent, string name)
    {
        Transform child = new GameObject(name).transform;
        child.parent = parent.transform;
        return child;
    }
}
