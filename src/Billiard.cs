/*
 * Enumerates sixteen values: CUE, then BALL01 through BALL15.
 */
using UnityEngine;

public enum Billiard {
  /// <summary>
  /// CUE is 0, so each BALLnn value equals nn.
  /// </summary>
  CUE,
  BALL01,
  BALL02,
  BALL03,
  BALL04,
  BALL05,
  BALL06,
  BALL07,
  BALL08,
  BALL09,
  BALL10,
  BALL11,
  BALL12,
  BALL13,
  BALL14,
  BALL15
}
