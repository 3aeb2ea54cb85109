/*
 * Holds the background and scenery textures for the game's seasons and menu screens, and picks
 * which one to draw for a given season. The fields and lists must be assigned before any getter
 * runs, because the getters read them with no null or length checks. GetTree picks randomly from a
 * per-season list. GetHill and GetFloorTexture fold the four seasons onto two sets of art: Summer
 * and Spring share the summer hill and floors, while Winter and Fall share the winter hill, and
 * Fall also uses the winter floors.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace JadeRunner
{
    public class BackgroundTextures
    {
        public Texture2D Backdrop;

        public Texture2D SummerClouds;
        public Texture2D WinterClouds;

        public Texture2D SummerHill1;
        public Texture2D WinterHill1;

        public Texture2D SummerGrass;
        public Texture2D WinterGrass;

        public List<Texture2D> SummerFloors;
        public List<Texture2D> WinterFloors;
        public Texture2D SummerFloor;
        public Texture2D WinterFloor;

        public Texture2D SummerTree1;
        public Texture2D FallTree1;
        public Texture2D SpringTree1;
        public Texture2D WinterTree1;

        public List<Texture2D> SummerTrees;
        public List<Texture2D> SpringTrees;
        public List<Texture2D> FallTrees;
        public List<Texture2D> WinterTrees;

        public Texture2D HighScoreBG1;

        public Texture2D OptionsBG1;

        public Texture2D TitleBG1;
        public Texture2D TitleBG2;

        public Texture2D ShopBG1;

        /// <summary>
        /// Returns a random entry from the season's tree list; r.Next(Count) yields 0 to Count-1,
        /// so each tree is equally likely. On an empty list, r.Next(0) returns 0 and the index
        /// throws, so each list must hold at least one texture.
        /// </summary>
        public Texture2D GetTree(SeasonType season, Random r)
        {
            switch (season)
            {
                case SeasonType.Summer:
                    return SummerTrees[r.Next(SummerTrees.Count)];

                case SeasonType.Fall:
                    return FallTrees[r.Next(FallTrees.Count)];

                case SeasonType.Spring:
                    return SpringTrees[r.Next(SpringTrees.Count)];

                case SeasonType.Winter:
                    return WinterTrees[r.Next(WinterTrees.Count)];

                // A SeasonType value outside the four cases falls back to the summer trees.
                default:
                    return SummerTrees[r.Next(SummerTrees.Count)];
            }
        }


        /// <summary>
        /// Only two hill textures exist, so seasons are paired: Summer and Spring get SummerHill1,
        /// and Winter and Fall get WinterHill1.
        /// </summary>
        public Texture2D GetHill(SeasonType season, Random r)
        {
            switch (season)
            {
                case SeasonType.Summer:
                    return SummerHill1;

                case SeasonType.Spring:
                    return SummerHill1;

                case SeasonType.Winter:
                    return WinterHill1;

                case SeasonType.Fall:
                    return WinterHill1;

                default:
                    return SummerHill1;
            }
        }

        /// <summary>
        /// Each floor list is read in the order Both, Left, None, Right, Solid at indexes 0 to 4,
        /// so it needs at least five entries. Any season other than Summer or Spring takes the
        /// winter branch.
        /// </summary>
        public Texture2D GetFloorTexture(FloorType FloorType, SeasonType season)
        {
            if (season == SeasonType.Summer || season == SeasonType.Spring)
            {
                switch (FloorType)
                {
                    case FloorType.Both:
                        return SummerFloors[0];

                    case FloorType.Left:
                        return SummerFloors[1];

                    case FloorType.None:
                        return SummerFloors[2];

                    case FloorType.Right:
                        return SummerFloors[3];

                    case FloorType.Solid:
                        return SummerFloors[4];

                    // An unlisted floor type is drawn as None, index 2; the winter branch does the
                    // same.
                    default:
                        return SummerFloors[2];
                };
            }
            else
            {
                switch (FloorType)
                {
                    case FloorType.Both:
                        return WinterFloors[0];

                    case FloorType.Left:
                        return WinterFloors[1];

                    case FloorType.None:
                        return WinterFloors[2];

                    case FloorType.Right:
                        return WinterFloors[3];

                    case FloorType.Solid:
                        return WinterFloors[4];

                    default:
                        return WinterFloors[2];
                };
            }
        }
    }
}
