// Plain stand-in for Google Mobile Ads' AdRequest: there is no ad service here, so a request carries nothing to it.
using System;

namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Female
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        public class Builder
        {
            public Builder AddTestDevice(string p_DeviceId) { return this; }
            public Builder AddKeyword(string p_Keyword) { return this; }
            public Builder SetGender(Gender p_Gender) { return this; }
            public Builder SetBirthday(DateTime p_Birthday) { return this; }
            public Builder TagForChildDirectedTreatment(bool p_ChildDirected) { return this; }
            public Builder AddExtra(string p_Key, string p_Value) { return this; }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
