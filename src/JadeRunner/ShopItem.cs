/*
 * Plain data for one store item: the powerup it grants, its display name, description and icon,
 * and its cost.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using System.Xml.Serialization;

namespace JadeRunner
{
    /// <summary>
    /// As a struct, assigning it copies all five fields, though icon still refers to the same
    /// texture.
    /// </summary>
    public struct ShopItem
    {
        public PowerupType type;
        public string name;
        public string description;
        public Texture2D icon;
        public int cost;
        public ShopItem(PowerupType type, string name, string desc, Texture2D icon, int cost)
        {
            this.type = type;
            this.name = name;
            this.description = desc;
            this.icon = icon;
            this.cost = cost;
        }
    }
}
