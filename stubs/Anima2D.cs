// Stand-in for the Anima2D asset's SpriteMeshInstance: a sprite part that holds its colour; nothing is drawn.
using UnityEngine;

namespace Anima2D
{
    public class SpriteMeshInstance : Component
    {
        public Color color = Color.white;
    }
}
