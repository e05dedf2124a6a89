using System;
using UnityScript.Lang;
using Boo.Lang;


[Serializable()]
public enum URL_TYPE
{
    Facebook,
    Twitter,
    EMail,
    GunStrike2,
    GunStrike1,
}
