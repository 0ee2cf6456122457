/*
 * Holds two static Action fields for other code to set and invoke.
 */
using System;

public class EachSecondsDo {
    public static Action DoSeconds3_NotDoing;
    public static Action DoSeconds75;
}
