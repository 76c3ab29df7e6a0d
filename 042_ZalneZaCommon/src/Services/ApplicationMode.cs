/*
 * How an application runs; Service is 0 and the default.
 */
using System;

namespace ZalneZa.Common.Services
{
  public enum ApplicationMode
  {
    Service,
    Console,
    Window
  }
}
