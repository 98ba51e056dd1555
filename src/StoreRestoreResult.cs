/*
 * Carries only whether a store restore succeeded, as one public bool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class StoreRestoreResult { public bool IsSuccess; }
