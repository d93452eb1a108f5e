using System;
using TalkSDK;

Console.WriteLine($"Init: {Talk.Init()}");
