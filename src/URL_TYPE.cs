/*
 * Link destinations, numbered zero to four by their declaration order.
 */
using System;


[Serializable()]
public enum URL_TYPE
{
    Facebook,
    Twitter,
    EMail,
    GunStrike2,
    GunStrike1,
}
