/*
 * Serializable observable collection of installed add-ons with no members of its own.
 */
using System;

namespace Dratavo.Radium.Addons.Migration.ModelsV5
{
    [Serializable]
    internal class CObservableAddOnList : BaseObservableCollection<CInstalledAddOn>
    {
    }
}
