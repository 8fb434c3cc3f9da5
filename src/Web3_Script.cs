using UnityEngine;	
using LitJson;
using ConsoleApplication1;
