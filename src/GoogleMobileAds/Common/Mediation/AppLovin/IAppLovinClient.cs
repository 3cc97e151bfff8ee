/*
 * Contract for an AppLovin mediation client: initialize it, then pass consent and age-restriction
 * flags.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common.Mediation.AppLovin
{
    public interface IAppLovinClient
    {
        void Initialize();

        void SetHasUserConsent(bool hasUserConsent);

        void SetIsAgeRestrictedUser(bool isAgeRestrictedUser);
    }
}
