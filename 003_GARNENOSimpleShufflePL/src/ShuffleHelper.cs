/*
 * Returns the genre and category string pools held by SimpleShufflePl.TheSongDatabase, or a new
 * empty collection when Helper reports design mode, in which case the database is not read.
 */
using System;
using System.Collections.Generic;
using IxteRix.GlobalHelper;
using System.Collections.ObjectModel;

namespace GARNENO.SimpleShufflePL
{
  internal static class ShuffleHelper
  {
    public static IEnumerable<String> GetGenrePool()
    {
      if (Helper.IsInDesignModeStatic) {
        return new Collection<String>();
      }
      return SimpleShufflePl.TheSongDatabase.TheGenrePool;
    }

    public static Collection<String> GetCategoryPool()
    {
      if (Helper.IsInDesignModeStatic)
      {
        return new Collection<String>();
      }
      return SimpleShufflePl.TheSongDatabase.TheCategoryPool;
    }
  }
}
