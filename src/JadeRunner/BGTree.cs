using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace JadeRunner
{
    /*
     * A background tree, placed so that its base sits on the given position....
     */
    public class BGTree
    {
        public Texture2D treeTexture;
        public Vector2 position;

        public BGTree(Texture2D treeTexture, Vector2 pos)
        {
            this.treeTexture = treeTexture;
            // Shifted up by the texture height so the given point is the tree's bottom edge, e.g.
            // height 200 at Y 600 draws from Y 400.
            position = pos + new Vector2(0,-treeTexture.Height);
        }
    }
}
