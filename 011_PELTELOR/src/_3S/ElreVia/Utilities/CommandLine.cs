using System;
using System.Diagnostics;
using System.Text;
using System.Collections.Specialized;

namespace _3S.ElreVia.Utilities {
	public class CommandLine {
		#region private fields	
		string _stError;
		StringBuilder _cmdLine = new StringBuilder();
		StringCollection _switches = new StringCollection();
		StringDictionary _options = new StringDictionary();
		StringCollection _subjects = new StringCollection();
		#endregion
		/// <summary>
		/// Constructor ohne Parameter, da die Commandozeile der 
        /// laufendenen Anwendung genutzt wird.
        /// </summary>
		public CommandLine() {
			_cmdLine.Append(CommandLineWithoutExeName);
			Parse();
		}

		public bool HasError {
			get {return _stError != null;}
		}

		public string Error {
			get {return _stError;}
		}

		public string[] Switches {
			get {
				string[] switches = new string[_switches.Count];
				_switches.CopyTo(switches, 0);
				return switches;
			}
		}

		public bool ContainsSwitch(string stSwitch) {
			foreach(string sw in _switches)
				if(string.Equals(sw, stSwitch, StringComparison.OrdinalIgnoreCase))
					return true;
			return false;
		}

		public string[] Options {
			get {
				var keys = _options.Keys;
				string[] options = new string[keys.Count];
				keys.CopyTo(options, 0);
				return options;
			}
		}

		public string GetOptionValue(string stOption) {
			foreach(System.Collections.DictionaryEntry item in _options)
				if(string.Equals((string)item.Key, stOption, StringComparison.OrdinalIgnoreCase))
					return (string)item.Value;
			return null;
		}

		public string[] Subjects {
			get {
				string[] subjects = new string[_subjects.Count];
				_subjects.CopyTo(subjects, 0);
				return subjects;
			}
		}

		private void Parse() {
			int	nPosition = 0;
			while(nPosition < _cmdLine.Length) {
				// parse an option, a switch or a subject
				if(!ParsePart(ref nPosition))
					break;
			}
		}

		/// <summary>
		/// Parses an option, a switch or a subject; returns false if an error occurred.
		/// </summary>
		/// <param name="nPosition">Index in the command line</param>
		private bool ParsePart(ref int nPosition) {
			// skip whitespaces
			while(nPosition < _cmdLine.Length && Char.IsWhiteSpace(_cmdLine[nPosition]))
				nPosition++;
			if(nPosition == _cmdLine.Length)
				return true;
			
			switch(_cmdLine[nPosition]) {
					// switch or option
				case '-':
				case '/':
					return ParseSwitchOrOption(ref nPosition);
					
					// subject: string
				case '"':
				case '\'':
					return ParseSubject(ref nPosition);
					// subject: value
				default:
					if(Char.IsLetterOrDigit(_cmdLine[nPosition]) || _cmdLine[nPosition] == '_')
						return ParseSubject(ref nPosition);
					_stError = string.Format(Strings.IllegalParameterStart, _cmdLine[nPosition]);
					return false;
			}
		}

		private bool ParseSwitchOrOption(ref int nPosition) {
			int nBegin = nPosition;
			Debug.Assert(_cmdLine[nPosition] == '/' || _cmdLine[nPosition] == '-');
			nPosition++;
			// switches and options with names with more than one character might begin with a second '-'
			if(nPosition < _cmdLine.Length && _cmdLine[nPosition] == '-')
				nPosition++;
			string prefix = _cmdLine.ToString(nBegin, nPosition - nBegin);
			string name = ParseName(ref nPosition);
			if(name == null) {
				_stError = string.Format(Strings.OptionOrSwitchExpected, prefix);
				return false;
			}

			if(nPosition < _cmdLine.Length && (_cmdLine[nPosition] == ':' || _cmdLine[nPosition] == '=')) {
				// get option
				nPosition++;
				string value = ParseStringOrValue(ref nPosition);
				if(value == null) {
					_stError = string.Format(Strings.OptionValueMissing, name);
					return false;
				}
				_options[name] = value;
			}
			else
				_switches.Add(name);
			return true;
		}

		// Parses a substring that does not start with a switch.
		private bool ParseSubject(ref int nPosition) {
			int	nBegin = nPosition;
			string value = ParseStringOrValue(ref nPosition);
			if(value == null) {
				_stError = string.Format(Strings.InvalidParameter, _cmdLine.ToString(nBegin, nPosition - nBegin));
				return false;
			}
			if(value.Length == 0) {
				_stError = Strings.EmptyParameter;
				return false;
			}
			_subjects.Add(value);
			return true;
		}

		/// <summary>
		/// Parses the option or switch name.
		/// </summary>
		/// <param name="nPosition">Index in the command line</param>
		private string ParseName(ref int nPosition) {
			int	nBegin = nPosition;
			while(nPosition < _cmdLine.Length && (char.IsLetterOrDigit(_cmdLine[nPosition]) || _cmdLine[nPosition] == '_'))
				nPosition++;
			return nBegin != nPosition ? _cmdLine.ToString(nBegin, nPosition - nBegin) : null;
		}

		/// <summary>
		/// Parses the option value.
		/// </summary>
		/// <param name="nPosition">Index in the command line</param>
		private string ParseValue(ref int nPosition) {
			int	nBegin = nPosition;
			while(nPosition < _cmdLine.Length && !Char.IsWhiteSpace(_cmdLine[nPosition]))
				nPosition++;
			return nBegin != nPosition ? _cmdLine.ToString(nBegin, nPosition - nBegin) : null;
		}

		// Parses the option value or a string.
		private string ParseStringOrValue(ref int nPosition) {
			if(nPosition >= _cmdLine.Length)
				return null;
			if(_cmdLine[nPosition] == '\'' || _cmdLine[nPosition] == '"') {
				// value type string
				int nBegin = nPosition;
				char c = _cmdLine[nPosition];
				nPosition++;
				for( ; nPosition < _cmdLine.Length; nPosition++)
					if(_cmdLine[nPosition] == c) {
						nPosition++;
						string value = _cmdLine.ToString(nBegin, nPosition - nBegin);
						return value.Length > 0 ? value.Trim(c) : null;
					}
				return null;
			}
			return ParseValue(ref nPosition);
		}

        /// <summary>
        /// Returns the command line (without exe file path).
        /// </summary>
        public static string CommandLineWithoutExeName {
            get {
                string cmdStr = Environment.CommandLine;
                if (string.IsNullOrEmpty(cmdStr))
                    return string.Empty;
                int i = -1;
                switch (cmdStr[0]) {
                    case '"':
                        i = cmdStr.IndexOf('"', 1);
                        break;
                    case '\'':
                        i = cmdStr.IndexOf('\'', 1);
                        break;
                    default:
                        i = cmdStr.IndexOf(' ', 1);
                        break;
                }
                return i < 0 || i >= cmdStr.Length ? string.Empty : cmdStr.Substring(i + 1);
            }
        }

	}
}
