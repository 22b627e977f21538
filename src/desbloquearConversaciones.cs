/*
 * Adjusts Pereza conversation flags from game progress through _Flags. Each check runs at most
 * once per component, because its counter leaves 0 on the first call.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class desbloquearConversaciones : MonoBehaviour
{
	int estadoVolcan;
	int estadoVentanas;
	int estadoEspejos;

	public virtual void CheckConvPereza() {
		CheckConvPerezaVolcan();
		CheckConvPerezaEspejos();
		CheckConvPerezaVentanas();
	}

	void ReadConvStatus() {
		string conStatus = _Flags.GetFlagValue("progresConvStatus");
		// Characters 0, 2 and 3 become digits by subtracting '0', so "1013" gives 1, 1 and 3. The
		// string needs at least four characters.
		estadoVolcan = conStatus[0] - '0';
		estadoVentanas = conStatus[2] - '0';
		estadoEspejos = conStatus[3] - '0';
	}

	public virtual void   CheckConvPerezaVolcan ( ) {
		if (estadoVolcan != 0)
			return;
		estadoVolcan++;
		print("FLAGS DE PEREZA : " + _Flags.GetConversationFlag(TalkerId.Pereza, 16) + "  ** " + _Flags.GetConversationFlag(TalkerId.Pereza, 17) + "  ** " + _Flags.GetConversationFlag(TalkerId.Pereza, 18) + "  ** ");
		if ((_Flags.GetConversationFlag(TalkerId.Pereza, 16) == "2"))
		{
			// Holding any of the three vaso objects moves flag 16 from 2 to 3 and sets flag 18.
			if (_Flags.GetObjectLocation("vaso") == "Alice" ||
				_Flags.GetObjectLocation("vaso_agua") == "Alice" ||
			    _Flags.GetObjectLocation("vaso_agua_falso") == "Alice")
			{
				_Flags.SetConversationFlag(TalkerId.Pereza, 18, 1);
				_Flags.SetConversationFlag(TalkerId.Pereza, 16, 3);
			}
		}
	}

	public virtual void   CheckConvPerezaVentanas ( ) {
		if (estadoVentanas != 0)
			return;
		estadoVentanas++;
		// A value of 0 changes nothing; any value other than 0 or 1 sets flag 28.
		if(_Flags.GetConversationFlag(TalkerId.Pereza, 27) == "0")
			return;
		if(_Flags.GetConversationFlag(TalkerId.Pereza, 27) != "1")
			_Flags.SetConversationFlag(TalkerId.Pereza, 28, 1);
	}

	public virtual void   CheckConvPerezaEspejos ( ) {
		if (estadoEspejos != 0)
			return;
		estadoEspejos++;
		if(_Flags.GetFlagValue("miniGameEnvidia") != "4") {
			_Flags.SetConversationFlag(TalkerId.Pereza, 45, 1);
		} else {
			if(_Flags.GetObjectLocation("mando") == "trastero") {
				_Flags.SetConversationFlag(TalkerId.Pereza, 46, 1);
				_Flags.SetConversationFlag(TalkerId.Pereza, 45, 3);
			}
		}
        
	}

}
