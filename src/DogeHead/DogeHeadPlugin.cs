/*
 * Loads a prefab named "DogeHat" from an asset bundle file "doge" next to the plugin assembly,
 * then patches PawnMaterial's client start so each pawn gets a copy parented to its "CH-Head"
 * bone. That copy takes the shader of the pawn's first renderer setup and gets a
 * DogeHeadBehaviour, which mirrors the pawn's visibility onto the hat each frame. The static
 * DogeHatPrefab is the shared state: if the file or asset is missing it stays null and no hat is
 * spawned, but the "CL-Hat-01" move still runs.
 */
using BepInEx;
using HarmonyLib;
using UnityEngine;
using System.IO;
using YAPYAP;

namespace DogeHead
{
    [BepInPlugin("com.belririx.dogehead", "DogeHead", "1.0.3")]
    public class DogeHeadPlugin : BaseUnityPlugin
    {
        public static GameObject DogeHatPrefab;
        public static DogeHeadPlugin Instance;

        private void Awake()
        {
            Instance = this;
            string path = Path.Combine(Path.GetDirectoryName(Info.Location), "doge");
            if (File.Exists(path))
            {
                AssetBundle bundle = AssetBundle.LoadFromFile(path);
                if (bundle != null)
                {
                    DogeHatPrefab = bundle.LoadAsset<GameObject>("DogeHat");
                    if (DogeHatPrefab != null)
                    {
                        // HideAndDontSave keeps this template from being destroyed on scene loads,
                        // so clients that start later can still instantiate it.
                        DogeHatPrefab.hideFlags = HideFlags.HideAndDontSave;
                    }
                }
            }
            // The patch is applied even when loading failed, because the postfix checks
            // DogeHatPrefab for null itself.
            Harmony.CreateAndPatchAll(typeof(DogeHeadPlugin));
        }

        [HarmonyPatch(typeof(PawnMaterial), "OnStartClient")]
        [HarmonyPostfix]
        public static void PawnMaterial_OnStartClient_Postfix(PawnMaterial __instance)
        {
            if (DogeHatPrefab != null)
            {
                Transform root = __instance.transform.root;
                // The search starts from the root because the head bone can sit at any depth below
                // it.
                Transform headTransform = FindDeepChild(root, "CH-Head");
                if (headTransform != null)
                {
                    // Parenting to the head makes the hat follow the head, so the fixed offsets
                    // below are in that bone's local space.
                    GameObject hat = UnityEngine.Object.Instantiate(DogeHatPrefab, headTransform);
                    hat.transform.localPosition = new Vector3(0.008522647f, 0.1332733f, 0.0833087f);
                    hat.transform.localRotation = Quaternion.Euler(344.5296f, 183.6318f, 359.0301f);
                    
                    if (__instance.rendererSetups != null && __instance.rendererSetups.Length > 0 && __instance.rendererSetups[0].targetRenderer != null)
                    {
                        Shader targetShader = __instance.rendererSetups[0].targetRenderer.sharedMaterial.shader;
                        foreach (Renderer r in hat.GetComponentsInChildren<Renderer>())
                        {
                            // Reading material gives each renderer its own instance, so the shader
                            // swap leaves the prefab's shared material untouched.
                            if (r.material != null)
                            {
                                r.material.shader = targetShader;
                            }
                        }
                    }
                    hat.AddComponent<DogeHeadBehaviour>();
                }
            }

            // This runs whether or not a hat was spawned and moves the pawn's own hat bone to a
            // fixed local position.
            Transform hatTransform = FindDeepChild(__instance.transform.root, "CL-Hat-01");
            if (hatTransform != null)
            {
                hatTransform.localPosition = new Vector3(2.858585e-09f, 0.2772853f, 0.01191075f);
            }
        }

        /// <summary>
        /// Depth-first search that returns the first match in pre-order, or null if none is found;
        /// the parent itself is never compared.
        /// </summary>
        private static Transform FindDeepChild(Transform parent, string name)
        {
            foreach (Transform child in parent)
            {
                if (child.name == name) return child;
                Transform found = FindDeepChild(child, name);
                if (found != null) return found;
            }
            return null;
        }
    }

    public class DogeHeadBehaviour : MonoBehaviour
    {
        private Pawn pawn;
        private Renderer[] renderers;

        private void Start()
        {
            // Found once in Start; if the hat has no Pawn above it, Update never does anything.
            pawn = GetComponentInParent<Pawn>();
            renderers = GetComponentsInChildren<Renderer>();
        }

        private void Update()
        {
            if (pawn != null && renderers != null)
            {
                bool shouldBeVisible = true;

                // Polymorph hides the hat regardless of sync state; with no PawnMaterial the hat
                // stays visible.
                if (pawn.IsPolymorphed)
                {
                    shouldBeVisible = false;
                }
                else if (pawn.PawnMaterial != null)
                {
                    shouldBeVisible = pawn.PawnMaterial.NetworksyncedVisibility;
                }

                for (int i = 0; i < renderers.Length; i++)
                {
                    // Writing only on change avoids setting enabled every frame.
                    if (renderers[i].enabled != shouldBeVisible)
                    {
                        renderers[i].enabled = shouldBeVisible;
                    }
                }
            }
        }
    }
}
