/*
 * Bundles five SpriteFont fields; the store screen reaches Hobo14, Hobo18 and Hobo28 through the
 * game's texture loader.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace JadeRunner
{
    public class Fonts
    {
        public SpriteFont Hobo9;
        public SpriteFont Hobo14;
        public SpriteFont Hobo18;
        public SpriteFont Hobo28;
        public SpriteFont Hobo36;
    }
}
