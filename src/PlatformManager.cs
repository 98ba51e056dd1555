using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class PlatformManager
{
    public ServiceType GameType;
    public GamePlatformService Game;
    public bool IsAuth(ServiceType serviceType) => false;
    public IEnumerator ProcessAuth(ServiceType serviceType, AuthResult result) => null;
    public IEnumerator ProcessGetSocialInfo(ServiceType serviceType, SocialInfo info) => null;
}
