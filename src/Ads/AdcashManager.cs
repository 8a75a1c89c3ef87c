/*
 * Holds one ad network identifier string, set in the inspector.
 */
using UnityEngine;
using System;

namespace Ads
{
    public class AdcashManager : MonoBehaviour
    {
        public String adcashID;

    }
}
