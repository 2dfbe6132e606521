/*
 * Declares a source that supplies the handbook's entries as a CHandbookInfo list.
 */
using UnityEngine;
using System.Collections.Generic;

using PrideLor.Client.Data.Handbook;

namespace PrideLor.Client.Logic.Handbook
{
    public interface IHandbookSeed
    {
        List<CHandbookInfo> GetHandbookInfoList();
    }
}
