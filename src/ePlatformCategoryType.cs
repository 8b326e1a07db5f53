/*
 * Platform categories; an unset field of this type reads as Mobile.
 */
using UnityEngine;

public enum ePlatformCategoryType
{
Mobile,
WebPlayer,
Player
}
