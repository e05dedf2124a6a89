/*
 * Names option screen modes: main, game and four small game pages.
 */
using UnityEngine;

public enum OptionMode
{
    MainPage = 0,
    GamePage,
    SmallGamePage1,
    SmallGamePage2,
    SmallGamePage3,
    SmallGamePage4,
};
