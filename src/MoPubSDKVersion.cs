/*
 * Supplies a fixed version string by overriding Number from the base Version type.
 */
using System;
using Version = MoPub.Version;

public class MoPubSDKVersion : Version
{
    const string _number = "5.4.1";
    public override string Number { get { return _number; } }
}
