/*
 * Routes sign-in through Facebook or Google Play Games by ServiceType: Facebook has its own branch
 * and every other type, GameCenter included, goes to Play Games. GameType picks GameCenter only on
 * iPhone. The two coroutines write into objects the caller passes in, so the caller must run them
 * to completion before reading those objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using GooglePlayGames;
using LitJson;
using UnityEngine;

public class PlatformManager
{
    public GamePlatformService Game = new GamePlatformService();

    public ServiceType GameType
    {
        get { return Application.platform == RuntimePlatform.IPhonePlayer ? ServiceType.GameCenter : ServiceType.Google; }
    }

    public bool IsAuth(ServiceType serviceType)
    {
        if (serviceType == ServiceType.Facebook)
        {
            return FB.IsLoggedIn;
        }
        return PlayGamesPlatform.Instance.IsAuthenticated();
    }

    public IEnumerator ProcessAuth(ServiceType serviceType, AuthResult result)
    {
        // Null means no callback has arrived yet; the loop below waits on exactly this.
        bool? _isSuccess = null;
        if (serviceType == ServiceType.Facebook)
        {
            FB.LogInWithReadPermissions(new List<string> { "public_profile" }, p => _isSuccess = p);
        }
        else
        {
            PlayGamesPlatform.Instance.Authenticate(p => _isSuccess = p);
        }
        // Polls once per frame with no timeout, so the coroutine stays suspended until the login
        // callback fires.
        while (_isSuccess == null)
        {
            yield return null;
        }
        result.IsSuccess = _isSuccess.Value;
        // Set only for a failed login that was requested as GameCenter; a failed Facebook or
        // Google login leaves it false.
        result.IsGameCenterFail = !result.IsSuccess && serviceType == ServiceType.GameCenter;
    }

    public IEnumerator ProcessGetSocialInfo(ServiceType serviceType, SocialInfo info)
    {
        if (serviceType == ServiceType.Facebook)
        {
            info.Id = FB.UserId;
        }
        else
        {
            info.Id = PlayGamesPlatform.Instance.GetUserId();
        }
        yield break;
    }
}
