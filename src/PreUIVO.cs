using UnityEngine;

using vo;
