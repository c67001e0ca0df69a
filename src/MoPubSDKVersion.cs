/*
 * Reports a fixed version string through Version's overridden Number property.
 */
using UnityEngine;

public class MoPubSDKVersion : Version
{
    private const string _number = "5.4.1";
    public override string Number { get { return _number; } }
}
