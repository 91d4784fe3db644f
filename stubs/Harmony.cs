// Stand-in for the one member that the loader's Harmony fork adds and Lib.Harmony lacks; it hands
// on to Lib.Harmony.
using System;

namespace HarmonyLib
{
    public static class HarmonyCreateAndPatchAll
    {
        extension(Harmony)
        {
            /// <summary>
            /// Applies every Harmony attribute patch declared on the type.
            /// </summary>
            public static Harmony CreateAndPatchAll(Type type, string harmonyInstanceId = null)
            {
                Harmony harmony = new Harmony(harmonyInstanceId ?? type.FullName);
                harmony.CreateClassProcessor(type).Patch();
                return harmony;
            }
        }
    }
}
