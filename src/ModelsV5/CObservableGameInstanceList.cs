/*
 * Serializable observable collection of game instances with no members of its own.
 */
using System;

namespace Dratavo.Radium.Addons.Migration.ModelsV5
{
    [Serializable]
    class CObservableGameInstanceList : BaseObservableCollection<CGameInstance>
    {
    }
}
