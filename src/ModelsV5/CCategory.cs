/*
 * Serializable category record with an optional parent id, a name, a slug, an icon bitmap and the
 * ids of the games it applies to.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Dratavo.Radium.Addons.Migration.ModelsV5
{
    /// <summary>
    /// Serializable class that represents a single AddOn category.
    /// </summary>
    [Serializable]
    internal class CCategory
    {
        public CCategory()
        {
            this.GameIDs = new List<int>();
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one stores the gameIDs reference as given, so
        /// passing null leaves GameIDs null.
        /// </summary>
        public CCategory(Int32 id, Int32? parentId, string name, string slug, Bitmap icon, List<int> gameIDs)
        {
            this.Id = id;
            this.ParentId = parentId;
            this.Name = name;
            this.Slug = slug;
            this.Icon = icon;
            this.GameIDs = gameIDs;
        }

        public Int32 Id { get; set; }
        public Int32? ParentId { get; set; }
        public string Name { get; set; }
        public string Slug { get; set; }

        public Bitmap Icon { get; set; }

        public List<Int32> GameIDs { get; set; }
    }
}
