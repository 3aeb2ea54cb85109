/*
 * Holds the platform textures and resolves which one to draw for a block, given its size family
 * and its behaviour type. Block art lives in one flat BlockTextures list indexed by fixed
 * arithmetic, so the list's order is part of the contract. Plank, log and fallback textures are
 * separate fields. Non-block texture types ignore the block type entirely.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace JadeRunner
{
    public class PlatformTextures
    {
        public Texture2D Block1Texture;
        public Texture2D Block2Texture;
        public Texture2D Block3Texture;
        public List<Texture2D> BlockTextures;

        public Texture2D Plank1Texture;
        public Texture2D Plank2Texture;
        public Texture2D Log1Texture;
        public Texture2D Stand1Texture;

        /// <summary>
        /// Each size family owns a base index: 0 for SmallBlock, 5 for MedBlock and 10 for
        /// LargeBlock. Big horizontal, big vertical and dissolving blocks read base+3, base+4 and
        /// base+2. Small horizontal, small vertical, shift-down, shift-up and any other block type
        /// read base+3, base+4, base+2, base+1 and base+0, each plus 15. For example, MedBlock with
        /// ShiftUp reads 5+1+15 = 21. The highest index reached is 10+4+15 = 29, so BlockTextures
        /// needs at least 30 entries.
        /// </summary>
        public Texture2D getTexture(BlockTextureType textureType, BlockType blockType)
        {
            // All three offsets are 15, so each family's second set of textures sits exactly 15
            // slots after its first; changing one offset moves only that family's lookups.
            int smallBlockOffset = 15;
            int medBlockOffset = 15;
            int largeBlockOffset = 15;

            switch (textureType)
            {
                case BlockTextureType.SmallBlock:
                    switch (blockType)
                    {
                        // SeeSaw blocks use the plank texture in every size family, not a
                        // BlockTextures entry.
                        case BlockType.SeeSaw:
                            return Plank1Texture;

                        case BlockType.BigHorizontal:
                            return BlockTextures[3];

                        case BlockType.SmallHorizontal:
                            return BlockTextures[3+smallBlockOffset];

                        case BlockType.BigVert:
                            return BlockTextures[4];

                        case BlockType.SmallVert:
                            return BlockTextures[4+smallBlockOffset];

                        case BlockType.ShiftDown:
                            return BlockTextures[2+smallBlockOffset];

                        case BlockType.ShiftUp:
                            return BlockTextures[1+smallBlockOffset];

                        case BlockType.Dissolve:
                            return BlockTextures[2];

                        // Any block type not listed, including plain blocks, gets the family's
                        // first offset slot, which is index 15 here.
                        default:
                            return BlockTextures[0+smallBlockOffset];
                    }

                case BlockTextureType.MedBlock:
                    switch (blockType)
                    {
                        case BlockType.SeeSaw:
                            return Plank1Texture;

                        case BlockType.BigHorizontal:
                            return BlockTextures[8];

                        case BlockType.SmallHorizontal:
                            return BlockTextures[8 + medBlockOffset];

                        case BlockType.BigVert:
                            return BlockTextures[9];

                        case BlockType.SmallVert:
                            return BlockTextures[9 + medBlockOffset];

                        case BlockType.ShiftDown:
                            return BlockTextures[7 + medBlockOffset];

                        case BlockType.ShiftUp:
                            return BlockTextures[6 + medBlockOffset];

                        case BlockType.Dissolve:
                            return BlockTextures[7];

                        default:
                            return BlockTextures[5 + medBlockOffset];
                    }

                case BlockTextureType.LargeBlock:
                    switch (blockType)
                    {
                        case BlockType.SeeSaw:
                            return Plank1Texture;

                        case BlockType.BigHorizontal:
                            return BlockTextures[13];

                        case BlockType.SmallHorizontal:
                            return BlockTextures[13 + largeBlockOffset];

                        case BlockType.BigVert:
                            return BlockTextures[14];

                        case BlockType.SmallVert:
                            return BlockTextures[14 + largeBlockOffset];

                        case BlockType.ShiftDown:
                            return BlockTextures[12 + largeBlockOffset];

                        case BlockType.ShiftUp:
                            return BlockTextures[11 + largeBlockOffset];

                        case BlockType.Dissolve:
                            return BlockTextures[12];

                        default:
                            return BlockTextures[10 + largeBlockOffset];
                    }

                // These three types ignore the block type; a short platform shares Plank1Texture
                // with see-saw blocks.
                case BlockTextureType.ShortPlatform:
                    return Plank1Texture;

                case BlockTextureType.LongPlatform:
                    return Plank2Texture;

                case BlockTextureType.Log:
                    return Log1Texture;

                // Any other texture type falls back to Block1Texture.
                default:
                    return Block1Texture;
            }
        }
    }

}
