/*
 * Holds one message for the message store: its text, its severity, the project handle and object
 * Guid it belongs to, and a text selection given by position, length and offset. All values are
 * set once in the constructor and exposed only through read-only properties.
 */
using System;

namespace _3S.ElreVia.Utilities
{
	/// <summary>
	/// Enthält eine Nachricht, die im Meldungsspeicher von ElreVia abgelegt wird
	/// </summary>
	public class MessageStorageMessage
	{

        /// <summary>
        /// Initialisiert die Nachricht
        /// </summary>
		public MessageStorageMessage(int nProjHandle, Guid gdObj, string stText, int sev, short sLength, long lPosition, short sOffset)
		{
            // Only the text is checked: a null text throws ArgumentNullException before any field
            // is set, while the numbers are stored without validation.
            if (stText == null)
                throw new ArgumentNullException("stText");

			_stText = stText;
			_iSeverity = sev;
			
			_objectGuid = gdObj;
			_nProjectHandle = nProjHandle;

			// Position is a long while length and offset are shorts, so a selection can start
			// anywhere but can span at most 32767 characters.
			_sLength = sLength;
			_lPosition = lPosition;
			_sOffset = sOffset;
		}

		/// <summary>
		/// Länge der Selektion [Zeichen]
		/// </summary>
		public short Length
		{
			get { return _sLength; }
		}

		/// <summary>
		/// Die Position der Starts der Selektion [Zeichen]
		/// </summary>
		public long Position
		{
			get { return _lPosition; }
		}

		/// <summary>
		/// Severity
		/// </summary>
		public int SeverityInt
		{
			get { return _iSeverity; }
		}

		/// <summary>
		/// Guid des Objektes in dem der Fehler aufgetreten ist
		/// </summary>
		public Guid ObjectGuid
		{
			get { return _objectGuid; }
		}

		/// <summary>
		/// Der Offset der seit dem Grundwert gemacht wurde. Nur im ST-Editor
		/// </summary>
		public short PositionOffset
		{
			get { return _sOffset; }
		}

		/// <summary>
		/// Nachrichtentext der angezeigt werden soll
		/// </summary>
		public string Text
		{
			get { return _stText; }
		}

		/// <summary>
		/// Abgleich des Projekthandles
		/// </summary>
		public int ProjectHandle
		{
			get { return _nProjectHandle; }
		}

		#region attribute
		short _sLength;
		short _sOffset;

		long _lPosition;

		Guid _objectGuid;

		String _stText;

		int _nProjectHandle;

		int _iSeverity;
		#endregion attribute
	}
}
