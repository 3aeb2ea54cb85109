/*
 * Generates one randomly chosen chunk of level content: raised platforms, three floor segments,
 * butterfly positions over them and ant positions on the floors, all scaled by level.Difficulty.
 * GetPlatformSet picks a layout type from a difficulty tier and builds that layout's platforms,
 * then the floors, then butterflies over both, then ants on the solid floors, and wraps the four
 * lists in a PlatformSet. Every random choice draws from level.game.r, so the number and order of
 * draws shapes every later result. Platform X positions start at a fixed 2560, while floor X
 * positions add level.LeftX. Offsets in these comments call smaller Y higher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Input;

namespace JadeRunner {
    public class PlatformSet {
        /// <summary>
        /// Set to 2560 by the constructor whatever lists are passed; every layout builder also
        /// starts its X range there.
        /// </summary>
        public int leftX;
        /// <summary>
        /// The constructor replaces these initial lists with the caller's references rather than
        /// copying them, so later changes to those lists show up here and a null argument leaves
        /// the field null.
        /// </summary>
        public List<PlatformData> platformList = new List<PlatformData>();
        public List<Vector2> butterflyList = new List<Vector2>();
        public List<FloorData> floorList = new List<FloorData>();
        public List<Vector2> antList = new List<Vector2>();

        public PlatformSet(List<PlatformData> platformList, List<Vector2> butterflyList, List<FloorData> floorList, List<Vector2> antList) {
            leftX = 2560;
            this.platformList = platformList;
            this.butterflyList = butterflyList;
            this.floorList = floorList;
            this.antList = antList;
        }


        /// <summary>
        /// The order is fixed because butterflies need both the platform and floor lists and ants
        /// need the floors; reordering the calls would also change which random numbers each step
        /// receives.
        /// </summary>
        public static PlatformSet GetPlatformSet(Level level) {
            PlatformSetType type = getPlatformSetType(level);
            List<PlatformData> platformList = getPlatformFromType(level, type);
            List<FloorData> floorList = getFloorPosition(level, type);
            List<Vector2> butterflyList = getButterflyPositions(level, platformList, floorList);
            List<Vector2> antList = getAntPosition(level, floorList);
            return new PlatformSet(platformList, butterflyList, floorList, antList);

        }

        /// <summary>
        /// Opens with a horizontal line over a log platform at startingPos. getBFlyHLine always
        /// returns at least one point and draws no random numbers, so reading the last element is
        /// in range. Each of the five passes then adds a lower and an upper point that move 100
        /// right and 40 closer to pos.Y. The offsets go from ±200 at pos.X−500 to ±40 at pos.X−100,
        /// giving ten points that narrow toward the line's last point.
        /// </summary>
        public static List<Vector2> GetStartingButterflies(Level level, Vector2 startingPos) {
            List<Vector2> starting = new List<Vector2>();
            starting.AddRange(getBFlyHLine(level, new PlatformData(BlockType.Normal,BlockTextureType.Log,startingPos)));
            Vector2 pos = starting[starting.Count - 1];
            Vector2 startpos = new Vector2(pos.X - 500, pos.Y + 200);
            Vector2 endpos = new Vector2(pos.X - 500, pos.Y-200);
            for (int i = 0; i < 5; i++) {
                starting.Add(startpos);
                starting.Add(endpos);
                startpos += new Vector2(100,-40);
                endpos += new Vector2(100, 40);
            }
            return starting;
        }


        /// <summary>
        /// One uniform draw over a list chosen by tier. Difficulty 1 or below offers only None and
        /// Straight; up to 3 adds the two stair types and SOS; up to 5 has nine types; up to 7
        /// swaps Straight for LongJump; up to 9 drops None and both stair types; above 9 only
        /// UpDown, ShortJump, LongJump and OSO remain. Difficulty 8, for example, picks each of six
        /// types with chance 1/6.
        /// </summary>
        private static PlatformSetType getPlatformSetType(Level level) {
            if (level.Difficulty <= 1) {
                List<PlatformSetType> typeList = new List<PlatformSetType>();
                typeList.Add(PlatformSetType.None);

                typeList.Add(PlatformSetType.Straight);
                return typeList[level.game.r.Next(typeList.Count)];
            }
            else if (level.Difficulty <= 3) {
                List<PlatformSetType> typeList = new List<PlatformSetType>();
                typeList.Add(PlatformSetType.None);

                typeList.Add(PlatformSetType.Straight);
                typeList.Add(PlatformSetType.StairsUp);
                typeList.Add(PlatformSetType.StairsUpDown);

                typeList.Add(PlatformSetType.SOS);
                return typeList[level.game.r.Next(typeList.Count)];
            }
            else if (level.Difficulty <= 5) {
                List<PlatformSetType> typeList = new List<PlatformSetType>();
                typeList.Add(PlatformSetType.None);

                typeList.Add(PlatformSetType.Straight);
                typeList.Add(PlatformSetType.StairsUp);
                typeList.Add(PlatformSetType.StairsUpDown);
                typeList.Add(PlatformSetType.UpDown);
                typeList.Add(PlatformSetType.ShortJump);
                typeList.Add(PlatformSetType.SOS);
                typeList.Add(PlatformSetType.OSO);
                typeList.Add(PlatformSetType.TwoPaths);

                return typeList[level.game.r.Next(typeList.Count)];
            }
            else if (level.Difficulty <= 7) {
                List<PlatformSetType> typeList = new List<PlatformSetType>();
                typeList.Add(PlatformSetType.None);

                typeList.Add(PlatformSetType.StairsUp);
                typeList.Add(PlatformSetType.StairsUpDown);
                typeList.Add(PlatformSetType.UpDown);
                typeList.Add(PlatformSetType.ShortJump);
                typeList.Add(PlatformSetType.LongJump);
                typeList.Add(PlatformSetType.SOS);
                typeList.Add(PlatformSetType.OSO);
                typeList.Add(PlatformSetType.TwoPaths);

                return typeList[level.game.r.Next(typeList.Count)];
            }
            else if (level.Difficulty <= 9) {
                List<PlatformSetType> typeList = new List<PlatformSetType>();

                typeList.Add(PlatformSetType.UpDown);
                typeList.Add(PlatformSetType.ShortJump);
                typeList.Add(PlatformSetType.LongJump);
                typeList.Add(PlatformSetType.SOS);
                typeList.Add(PlatformSetType.OSO);
                typeList.Add(PlatformSetType.TwoPaths);

                return typeList[level.game.r.Next(typeList.Count)];
            }
            else {
                List<PlatformSetType> typeList = new List<PlatformSetType>();

                typeList.Add(PlatformSetType.UpDown);
                typeList.Add(PlatformSetType.ShortJump);
                typeList.Add(PlatformSetType.LongJump);
                typeList.Add(PlatformSetType.OSO);

                return typeList[level.game.r.Next(typeList.Count)];
            }
        }

        private static BlockType getRandomBlockType(Level level) {
            // At Difficulty 1 or below this returns Normal without a draw, so no random number is
            // consumed here. Each higher tier makes a uniform pick: three types up to 3, five up
            // to 5, seven up to 7 and eight above that.
            if (level.Difficulty <= 1) {
                return BlockType.Normal;
            }
            else if (level.Difficulty <= 3) {
                List<BlockType> typeList = new List<BlockType>();

                typeList.Add(BlockType.Normal);
                typeList.Add(BlockType.BigVert);
                typeList.Add(BlockType.SmallVert);
                return typeList[level.game.r.Next(typeList.Count)];
            }
            else if (level.Difficulty <= 5) {
                List<BlockType> typeList = new List<BlockType>();

                typeList.Add(BlockType.Normal);
                typeList.Add(BlockType.BigVert);
                typeList.Add(BlockType.SmallVert);
                typeList.Add(BlockType.BigHorizontal);
                typeList.Add(BlockType.ShiftDown);
                return typeList[level.game.r.Next(typeList.Count)];
            }
            else if (level.Difficulty <= 7) {
                List<BlockType> typeList = new List<BlockType>();

                typeList.Add(BlockType.Normal);
                typeList.Add(BlockType.BigVert);
                typeList.Add(BlockType.SmallVert);
                typeList.Add(BlockType.BigHorizontal);
                typeList.Add(BlockType.ShiftDown);
                typeList.Add(BlockType.ShiftUp);
                typeList.Add(BlockType.SeeSaw);
                return typeList[level.game.r.Next(typeList.Count)];
            }
            else if (level.Difficulty <= 9) {
                List<BlockType> typeList = new List<BlockType>();

                typeList.Add(BlockType.Normal);
                typeList.Add(BlockType.BigVert);
                typeList.Add(BlockType.SmallVert);
                typeList.Add(BlockType.BigHorizontal);
                typeList.Add(BlockType.ShiftDown);
                typeList.Add(BlockType.ShiftUp);
                typeList.Add(BlockType.SeeSaw);
                typeList.Add(BlockType.Dissolve);
                return typeList[level.game.r.Next(typeList.Count)];
            }
            else {
                List<BlockType> typeList = new List<BlockType>();

                typeList.Add(BlockType.Normal);
                typeList.Add(BlockType.BigVert);
                typeList.Add(BlockType.SmallVert);
                typeList.Add(BlockType.BigHorizontal);
                typeList.Add(BlockType.ShiftDown);
                typeList.Add(BlockType.ShiftUp);
                typeList.Add(BlockType.SeeSaw);
                typeList.Add(BlockType.Dissolve);
                return typeList[level.game.r.Next(typeList.Count)];
            }
        }

        /// <summary>
        /// Breakpoints differ from the block tiers: only LargeBlock at Difficulty 1 or below, a
        /// Large/Med pick up to 5, one of three up to 7, and above 7 LargeBlock is removed.
        /// Builders read the chosen texture's width, so this choice also sets how many platforms
        /// fit.
        /// </summary>
        private static BlockTextureType getRandomBlockTexture(Level level) {
            if (level.Difficulty <= 1) {
                return BlockTextureType.LargeBlock;
            }
            else if (level.Difficulty <= 5) {
                List<BlockTextureType> typeList = new List<BlockTextureType>();
                typeList.Add(BlockTextureType.LargeBlock);
                typeList.Add(BlockTextureType.MedBlock);
                return typeList[level.game.r.Next(typeList.Count)];
            }
            else if (level.Difficulty <= 7) {
                List<BlockTextureType> typeList = new List<BlockTextureType>();
                typeList.Add(BlockTextureType.LargeBlock);
                typeList.Add(BlockTextureType.MedBlock);
                typeList.Add(BlockTextureType.SmallBlock);
                return typeList[level.game.r.Next(typeList.Count)];
            }
            else {
                List<BlockTextureType> typeList = new List<BlockTextureType>();
                typeList.Add(BlockTextureType.MedBlock);
                typeList.Add(BlockTextureType.SmallBlock);
                return typeList[level.game.r.Next(typeList.Count)];
            }
        }

        /// <summary>
        /// Always three segments at Y 700, 1280 apart, starting 2560 past level.LeftX. The None
        /// test comes first, so a layout with no platforms passes true for all three at any
        /// difficulty. Otherwise the constructor gets an integer plus the random source: 75 for the
        /// middle segment only up to Difficulty 2, 75 for all three up to 5, then 50/25/50 up to 7
        /// and 25/10/25 above. In the two top tiers the middle segment gets the smallest value.
        /// </summary>
        private static List<FloorData> getFloorPosition(Level level, PlatformSetType setType) {
            float JumpLeftX = level.LeftX;
            List<FloorData> dataList = new List<FloorData>();
            Random r = level.game.r;
            if (setType == PlatformSetType.None) {
                dataList.Add(new FloorData(new Vector2(2560 + JumpLeftX, 700), true));
                dataList.Add(new FloorData(new Vector2(3840 + JumpLeftX, 700), true));
                dataList.Add(new FloorData(new Vector2(5120 + JumpLeftX, 700), true));
            }
            else if (level.Difficulty <= 2) {
                dataList.Add(new FloorData(new Vector2(2560 + JumpLeftX, 700), true));
                dataList.Add(new FloorData(new Vector2(3840 + JumpLeftX, 700), 75, r));
                dataList.Add(new FloorData(new Vector2(5120 + JumpLeftX, 700), true));
            }
            else if (level.Difficulty <= 5) {
                dataList.Add(new FloorData(new Vector2(2560 + JumpLeftX, 700), 75, r));
                dataList.Add(new FloorData(new Vector2(3840 + JumpLeftX, 700), 75, r));
                dataList.Add(new FloorData(new Vector2(5120 + JumpLeftX, 700), 75, r));
            }
            else if (level.Difficulty <= 7) {
                dataList.Add(new FloorData(new Vector2(2560 + JumpLeftX, 700), 50, r));
                dataList.Add(new FloorData(new Vector2(3840 + JumpLeftX, 700), 25, r));
                dataList.Add(new FloorData(new Vector2(5120 + JumpLeftX, 700), 50, r));
            }
            else {
                dataList.Add(new FloorData(new Vector2(2560 + JumpLeftX, 700), 25, r));
                dataList.Add(new FloorData(new Vector2(3840 + JumpLeftX, 700), 10, r));
                dataList.Add(new FloorData(new Vector2(5120 + JumpLeftX, 700), 25, r));
            }
            return dataList;
        }


        /// <summary>
        /// Each solid floor has three ant spots, 300, 600 and 900 right of its position at Y minus
        /// 50. Each spot gets its own roll, which succeeds when Next(100) is below Difficulty×5.
        /// Difficulty 4 gives 20% per spot, 20 or more fills every spot, and 0 or below places
        /// none. All three draws happen even when every roll fails.
        /// </summary>
        private static List<Vector2> getAntPosition(Level level, List<FloorData> floorList) {
            Random r = level.game.r;
            List<Vector2> antList = new List<Vector2>();
            foreach (FloorData data in floorList) {
                if (data.isSolid) {
                    if ((r.Next(100) < level.Difficulty * 5)) {
                        antList.Add(new Vector2(data.pos.X + 300, data.pos.Y - 50));
                    }
                    if ((r.Next(100) < level.Difficulty * 5)) {
                        antList.Add(new Vector2(data.pos.X + 600, data.pos.Y - 50));
                    }
                    if ((r.Next(100) < level.Difficulty * 5)) {
                        antList.Add(new Vector2(data.pos.X + 900, data.pos.Y - 50));
                    }
                }
            }
            return antList;
        }

        private static List<PlatformData> getPlatformFromType(Level level, PlatformSetType type) {
            // None yields no platforms, so butterflies for such a set come only from its solid
            // floors. Every other builder except getStraightSolid draws its own block type and
            // texture, so those draws follow the layout draw.
            switch (type) {
                case (PlatformSetType.None): return new List<PlatformData>();
                case (PlatformSetType.LongJump): return getLongJump(level);
                case (PlatformSetType.ShortJump): return getShortJump(level);
                case (PlatformSetType.StairsUp): return getStairsUp(level);
                case (PlatformSetType.StairsUpDown): return getStairsUpDown(level);
                case (PlatformSetType.Straight): return getStraightSolid(level);
                case (PlatformSetType.UpDown): return getUpDown(level);
                case (PlatformSetType.OSO): return GetOSO(level);
                case (PlatformSetType.SOS): return GetSOS(level);
                case (PlatformSetType.TwoPaths): return GetTwoLevels(level);
                default: return getStraightSolid(level);
            }
        }


        private static List<PlatformData> getStairsUp(Level level) {
            BlockType blockType = getRandomBlockType(level);
            BlockTextureType blockTexture = getRandomBlockTexture(level);

            int platformWidth = level.game.textureLoader.platformTextures.getTexture(blockTexture, blockType).Width;

            // count is how many whole texture widths fit in PlatformSetWidth, and stairHeight
            // divides PlatformSetHeight over those steps. With count 4 and step height h, Y runs
            // 550, 550−h, 550−2h, 550−3h, so the top platform stops one step short of the full
            // height. The platforms sit edge to edge with no gap.
            int count = GameConstants.PlatformSetWidth / platformWidth;
            int stairHeight = GameConstants.PlatformSetHeight / count;

            List<PlatformData> returnList = new List<PlatformData>();
            Vector2 currPos = new Vector2(2560, 550);

            for (int i = 0; i < count; i++) {
                returnList.Add(new PlatformData(blockType, blockTexture, currPos));
                currPos += new Vector2(platformWidth, -stairHeight);
            }

            return returnList;
        }

        /// <summary>
        /// Climbs, then descends from the apex, which the second loop places.
        /// </summary>
        private static List<PlatformData> getStairsUpDown(Level level) {
            BlockType blockType = getRandomBlockType(level);
            BlockTextureType blockTexture = getRandomBlockTexture(level);

            int platformWidth = level.game.textureLoader.platformTextures.getTexture(blockTexture, blockType).Width;

            int count = GameConstants.PlatformSetWidth / platformWidth;
            // Both halves use count / 2 steps, so an odd count loses one platform, and the step
            // height is sized so that half the steps climb the full PlatformSetHeight. With count
            // 5 there are two steps each way and Y runs 550, 550−h, 550−2h, 550−h, so the set ends
            // one step above its start.
            int stairHeight = GameConstants.PlatformSetHeight / (count / 2);

            List<PlatformData> returnList = new List<PlatformData>();
            Vector2 currPos = new Vector2(2560, 550);

            for (int i = 0; i < count / 2; i++) {
                returnList.Add(new PlatformData(blockType, blockTexture, currPos));
                currPos += new Vector2(platformWidth, -stairHeight);
            }
            for (int i = 0; i < count / 2; i++) {
                returnList.Add(new PlatformData(blockType, blockTexture, currPos));
                currPos += new Vector2(platformWidth, stairHeight);
            }

            return returnList;
        }

        /// <summary>
        /// The only builder with no random draws: Normal log platforms laid edge to edge at Y 500,
        /// as many whole log widths as fit in PlatformSetWidth.
        /// </summary>
        private static List<PlatformData> getStraightSolid(Level level) {
            BlockTextureType texType = BlockTextureType.Log;
            int platformWidth = level.game.textureLoader.platformTextures.getTexture(texType, BlockType.Normal).Width;
            BlockType blockType = BlockType.Normal;
            int count = GameConstants.PlatformSetWidth / platformWidth;

            List<PlatformData> returnList = new List<PlatformData>();

            Vector2 currPos = new Vector2(2560, 500);

            for (int i = 0; i < count; i++) {
                returnList.Add(new PlatformData(blockType, texType, currPos));
                currPos += new Vector2(platformWidth, 0);
            }

            return returnList;
        }

        private static List<PlatformData> getLongJump(Level level) {
            BlockType blockType = getRandomBlockType(level);
            BlockTextureType blockTexture = getRandomBlockTexture(level);
            int platformWidth = level.game.textureLoader.platformTextures.getTexture(blockTexture, blockType).Width;
            // Adding 500 turns the width into a stride, so each platform is followed by a 500-unit
            // gap. A 200-wide texture steps by 700, so a set width of 1400 would hold two
            // platforms.
            platformWidth += 500;
            int count = GameConstants.PlatformSetWidth / platformWidth;

            List<PlatformData> returnList = new List<PlatformData>();
            Vector2 currPos = new Vector2(2560, 550);

            for (int i = 0; i < count; i++) {
                returnList.Add(new PlatformData(blockType, blockTexture, currPos));
                currPos += new Vector2(platformWidth, 0);
            }

            return returnList;
        }

        private static List<PlatformData> getShortJump(Level level) {
            BlockType blockType = getRandomBlockType(level);
            BlockTextureType blockTexture = getRandomBlockTexture(level);
            int platformWidth = level.game.textureLoader.platformTextures.getTexture(blockTexture, blockType).Width;
            // Same layout as getLongJump, with a 300-unit gap after each platform.
            platformWidth += 300;
            int count = GameConstants.PlatformSetWidth / platformWidth;

            List<PlatformData> returnList = new List<PlatformData>();
            Vector2 currPos = new Vector2(2560, 550);

            for (int i = 0; i < count; i++) {
                returnList.Add(new PlatformData(blockType, blockTexture, currPos));
                currPos += new Vector2(platformWidth, 0);
            }

            return returnList;
        }

        private static List<PlatformData> getUpDown(Level level) {
            BlockType blockType = getRandomBlockType(level);
            BlockTextureType blockTexture = getRandomBlockTexture(level);

            int platformWidth = level.game.textureLoader.platformTextures.getTexture(blockTexture, blockType).Width;
            platformWidth += 300;
            int count = GameConstants.PlatformSetWidth / platformWidth;

            List<PlatformData> returnList = new List<PlatformData>();
            Vector2 currPos = new Vector2(2560, 550);

            for (int i = 0; i < count; i++) {
                // Odd-indexed platforms are placed 150 higher, at Y 400 instead of 550, so heights
                // alternate. The offset is applied only to the placed position, and currPos stays
                // on the 550 line.
                if (i % 2 == 0) {
                    returnList.Add(new PlatformData(blockType, blockTexture, currPos));
                }
                else {
                    returnList.Add(new PlatformData(blockType, blockTexture, currPos + new Vector2(0, -150)));
                }
                currPos += new Vector2(platformWidth, 0);
            }

            return returnList;
        }

        private static List<PlatformData> GetJagged(Level level) { 
        
            return new List<PlatformData> ();
        }

        private static List<PlatformData> GetSOS(Level level) {
            // Log platforms at 2560 and 5120 frame a run of random blocks starting at 3840. The
            // run uses a fixed span of 1280 rather than PlatformSetWidth, with a stride of width
            // plus 100, and the loop runs count + 1 times. A 200-wide texture gives stride 300 and
            // count 4, so five blocks start at 3840 through 5040. The last block never starts past
            // 5120.
            List<PlatformData> returnList = new List<PlatformData>();
            returnList.Add(new PlatformData(BlockType.Normal, BlockTextureType.Log, new Vector2(2560, 500)));

            BlockType blockType = getRandomBlockType(level);
            BlockTextureType blockTexture = getRandomBlockTexture(level);

            int platformWidth = level.game.textureLoader.platformTextures.getTexture(blockTexture, blockType).Width;
            platformWidth += 100;
            int count = 1280 / platformWidth;

            Vector2 currPos = new Vector2(3840, 500);

            for (int i = 0; i <= count; i++) {
                returnList.Add(new PlatformData(blockType, blockTexture, currPos));
                currPos += new Vector2(platformWidth, 0);
            }

            returnList.Add(new PlatformData(BlockType.Normal, BlockTextureType.Log, new Vector2(5120, 500)));
            return returnList;
        }

        private static List<PlatformData> GetOSO(Level level) {
            // A single log at 3840 sits between two runs of random blocks that start at 2560 and
            // 5120. Both runs share one block type, texture and count and each places count + 1
            // blocks, so the first run's last block starts no later than 3840.
            List<PlatformData> returnList = new List<PlatformData>();
            returnList.Add(new PlatformData(BlockType.Normal, BlockTextureType.Log, new Vector2(3840, 500)));

            BlockType blockType = getRandomBlockType(level);
            BlockTextureType blockTexture = getRandomBlockTexture(level);

            int platformWidth = level.game.textureLoader.platformTextures.getTexture(blockTexture, blockType).Width;
            platformWidth += 100;
            int count = 1280 / platformWidth;

            Vector2 currPos = new Vector2(2560, 500);

            for (int i = 0; i <= count; i++) {
                returnList.Add(new PlatformData(blockType, blockTexture, currPos));
                currPos += new Vector2(platformWidth, 0);
            }

            currPos = new Vector2(5120, 500);

            for (int i = 0; i <= count; i++) {
                returnList.Add(new PlatformData(blockType, blockTexture, currPos));
                currPos += new Vector2(platformWidth, 0);
            }

            return returnList;
        }

        private static List<PlatformData> GetTwoLevels(Level level) { 
         // Two rows across the same span: an upper row at Y 400 with a stride of width plus 300,
         // and a lower row at Y 600 with a stride of width plus 400. The lower row draws its own
         // block type and texture, so the two rows can differ in look, width and platform count.
         List<PlatformData> returnList = new List<PlatformData>();

         BlockType blockType = getRandomBlockType(level);
         BlockTextureType blockTexture = getRandomBlockTexture(level);

         int platformWidth = level.game.textureLoader.platformTextures.getTexture(blockTexture, blockType).Width;
         platformWidth += 300;
         int count = GameConstants.PlatformSetWidth/ platformWidth;

         Vector2 currPos = new Vector2(2560, 400);

         for (int i = 0; i < count; i++)
         {
             returnList.Add(new PlatformData(blockType, blockTexture, currPos));
             currPos += new Vector2(platformWidth, 0);
         }

         blockType = getRandomBlockType(level);
         blockTexture = getRandomBlockTexture(level);

         platformWidth = level.game.textureLoader.platformTextures.getTexture(blockTexture, blockType).Width;
         platformWidth += 400;
         count = GameConstants.PlatformSetWidth / platformWidth;

         currPos = new Vector2(2560, 600);

         for (int i = 0; i < count; i++)
         {
             returnList.Add(new PlatformData(blockType, blockTexture, currPos));
             currPos += new Vector2(platformWidth, 0);
         }

         return returnList;
        }


        

        public static List<Vector2> getButterflyPositions(Level level, List<PlatformData> platformSet, List<FloorData> floorList) {
            // Large, long-platform and log textures get a chance at a multi-butterfly pattern,
            // while small, medium and short-platform textures get a chance at a single one. Any
            // other texture gets none, because the switch has no default. Each solid floor is then
            // treated as a Normal log at the floor's position, so floor patterns use the log width
            // and include level.LeftX.
            List<Vector2> returnList = new List<Vector2>();

            foreach (PlatformData platform in platformSet) {
                switch (platform.textureType) {
                    case BlockTextureType.LargeBlock:
                    case BlockTextureType.LongPlatform:
                    case BlockTextureType.Log:
                        returnList.AddRange(getLongBlockButterflys(level, platform));
                        break;
                    case BlockTextureType.SmallBlock:
                    case BlockTextureType.MedBlock:
                    case BlockTextureType.ShortPlatform:
                        returnList.AddRange(getShortBlockButterflys(level, platform));
                        break;
                }

            }

            foreach (FloorData data in floorList) {
                if (data.isSolid) {
                    PlatformData floor = new PlatformData(BlockType.Normal, BlockTextureType.Log, data.pos);
                    returnList.AddRange(getLongBlockButterflys(level, floor));
                }
            }
            return returnList;
        }

        private static List<Vector2> getShortBlockButterflys(Level level, PlatformData platform) {
            List<Vector2> returnList = new List<Vector2>();
            // The chance is Clamp(Difficulty, 5, 9) × 10 percent: 50% at Difficulty 5 or below,
            // 70% at 7 and 90% at 9 or above. On success one butterfly goes 150 above the
            // platform's center point.
            if (level.game.r.Next(100) < (MathHelper.Clamp(level.Difficulty, 5, 9) * 10)) {
                returnList.Add(getPlatformCenter(level, platform) + new Vector2(0, -150));
            }
            return returnList;
        }

        private static List<Vector2> getLongBlockButterflys(Level level, PlatformData platform) {
            // Uses the same chance as short blocks; on success a second draw, Next(5), picks one
            // of five patterns with equal odds. A failed roll returns an empty list after one
            // draw.
            if (level.game.r.Next(100) < (MathHelper.Clamp(level.Difficulty, 5, 9) * 10)) {
                switch (level.game.r.Next(5)) {
                    case 0: return getBFlyTriangle(level, platform);
                    case 1: return getBFlySquare(level, platform);
                    case 2: return getBFlySinCurve(level, platform);
                    case 3: return getBFlyHLine(level, platform);
                    case 4: return getBFlyVLine(level, platform);
                    default: return getBFlyTriangle(level, platform);
                }
            }
            return new List<Vector2>();
        }

        private static Vector2 getPlatformCenter(Level level, PlatformData platform) {
            // X is centered by half the texture width, rounded down by integer division; Y stays
            // at startingPos.Y, so every pattern's offsets are measured from the platform's own Y.
            int platformWidth = level.game.textureLoader.platformTextures.getTexture(platform.textureType, platform.type).Width;
            return new Vector2(platform.startingPos.X + (platformWidth / 2), platform.startingPos.Y);
        }

        private static List<Vector2> getBFlyTriangle(Level level, PlatformData platform) {
            // Seven points: an apex 250 above the center and two legs of three, each step moving
            // 100 outward and 50 lower, ending 300 to each side and 100 above.
            List<Vector2> returnList = new List<Vector2>();
            Vector2 center = getPlatformCenter(level, platform);
            returnList.Add(center + new Vector2(0, -250));

            returnList.Add(center + new Vector2(-100, -200));
            returnList.Add(center + new Vector2(-200, -150));
            returnList.Add(center + new Vector2(-300, -100));

            returnList.Add(center + new Vector2(100, -200));
            returnList.Add(center + new Vector2(200, -150));
            returnList.Add(center + new Vector2(300, -100));
            return returnList;
        }

        private static List<Vector2> getBFlySinCurve(Level level, PlatformData platform) {
            List<Vector2> returnList = new List<Vector2>();
            int platformWidth = level.game.textureLoader.platformTextures.getTexture(platform.textureType, platform.type).Width;

            int count = platformWidth / 100;

            float baseY = platform.startingPos.Y - 200;
            float baseX = platform.startingPos.X;
            float increment = (float)(Math.PI * 2) / count;
            for (int i = 0; i <= count; i++) {
                returnList.Add(new Vector2(baseX + (i * 100), baseY + ((float)(Math.Sin(increment * i)) * 50)));
            }
            return returnList;
        }

        private static List<Vector2> getBFlyHLine(Level level, PlatformData platform) {
            List<Vector2> returnList = new List<Vector2>();
            int platformWidth = level.game.textureLoader.platformTextures.getTexture(platform.textureType, platform.type).Width;

            // count + 1 points, 100 apart, 200 above the platform's left X; a 400-wide texture
            // gives five points at X+0 through X+400, the last one over the right edge.
            int count = platformWidth / 100;

            float baseY = platform.startingPos.Y - 200;
            float baseX = platform.startingPos.X;

            for (int i = 0; i <= count; i++) {
                returnList.Add(new Vector2(baseX + (i * 100), baseY));
            }

            return returnList;
        }

        private static List<Vector2> getBFlySquare(Level level, PlatformData platform) {
            List<Vector2> returnList = new List<Vector2>();
            Vector2 center = getPlatformCenter(level, platform);
            // A 5×5 grid of 25 points 75 apart, covering 300 by 300. It spans from 200 left of
            // center to 100 right of it, and from 400 to 100 above, so it is offset to the left.
            // The outer loop steps X, so points are added column by column.
            Vector2 upperLeft = new Vector2(center.X -200, center.Y-400);
            for (int i = 0; i < 5; i++) {
                for (int j = 0; j < 5; j++) {
                    returnList.Add(new Vector2(upperLeft.X + (i * 75), upperLeft.Y + (j*75)));
                }
            }
            return returnList;
        }

        private static List<Vector2> getBFlyVLine(Level level, PlatformData platform) {
            List<Vector2> returnList = new List<Vector2>();
            Vector2 center = getPlatformCenter(level, platform);
            // Five points directly above the center, from 300 to 100 above it in steps of 50.
            Vector2 top = new Vector2(center.X, center.Y - 300);
            for (int i = 0; i < 5; i++) {
                returnList.Add(new Vector2(top.X, top.Y + (i * 50)));
            }
            return returnList;
        }
    }
}
