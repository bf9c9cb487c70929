/*
 * Serializable ObservableCollection of T that adds no members of its own.
 */
using System;

namespace Dratavo.Radium.Addons.Migration.ModelsV5
{
    [Serializable]
    internal class BaseObservableCollection<T> : System.Collections.ObjectModel.ObservableCollection<T>
    {
    }
}
