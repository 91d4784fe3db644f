// Stand-in for the game's pawn classes, which can't be had here: the fields that the plugin reads,
// set by the start and the tests as the game sets them.
using System.Runtime.CompilerServices;
using UnityEngine;

namespace YAPYAP
{
    public class Pawn : MonoBehaviour
    {
        public bool IsPolymorphed;
        public PawnMaterial PawnMaterial;
    }

    public class PawnMaterial : MonoBehaviour
    {
        public class RendererSetup
        {
            public Renderer targetRenderer;
        }

        public RendererSetup[] rendererSetups;
        public bool NetworksyncedVisibility = true;

        /// <summary>
        /// Called by the game's network layer when the pawn spawns on the client.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnStartClient()
        {
        }
    }
}
