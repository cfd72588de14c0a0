// Stands in for the ElreVia IDE's editor controls (_3S.ElreVia.Controls.Controls): the syntax editor control with its
// text buffer, tokens and IntelliSense list, the split container and the vertical tab control that Zallevia.Robotics
// (008) uses. The editor keeps the text it is given; its buffer asks the token marker for the tokens of a line.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace _3S.ElreVia.Controls.Controls
{
	public class Token
	{
		public static readonly byte END = 255;

		public byte Id { get; set; }

		public int Offset { get; set; }

		public int Length { get; set; }

		public Token Next { get; set; }

		public Token Prev { get; set; }
	}

	public interface ITokenHandler
	{
		void HandleToken(byte id, int offset, int length, Graphics graphics, object tag);
	}

	public interface ITokenMarker
	{
		object MarkTokens(object prevContext, object currentContext, ITokenHandler tokenHandler, int nLine, string stLine, Graphics graphics, out bool bNextLineRequested);
	}

	public abstract class Selection
	{
	}

	public class RangeSelection : Selection
	{
		public RangeSelection(int start, int end)
		{
			Start = start;
			End = end;
		}

		public int Start { get; }

		public int End { get; }
	}

	public class QuickTipData
	{
	}

	public class IntelliSenseItem
	{
		public IntelliSenseItem(Icon icon, string mainText, string category, string insertText, string description)
		{
			Icon = icon;
			MainText = mainText;
			Category = category;
			InsertText = insertText;
			Description = description;
		}

		public Icon Icon { get; }

		public string MainText { get; }

		public string Category { get; }

		public string InsertText { get; }

		public string Description { get; }
	}

	public class IntelliSense
	{
		public IntelliSense(IntelliSenseItem[] items)
		{
			Items = items;
		}

		public IntelliSenseItem[] Items { get; }

		public string SelectionText { get; private set; }

		public void SetSelection(string text, bool exact)
		{
			SelectionText = text;
		}
	}

	public class Properties
	{
		public SyntaxStyle[] SyntaxStyles { get; } = new SyntaxStyle[256];
	}

	public class SyntaxStyle
	{
		public SyntaxStyle(Properties properties, Color foreColor, Color backColor, FontStyle fontStyle)
		{
			ForeColor = foreColor;
			BackColor = backColor;
			FontStyle = fontStyle;
		}

		public Color ForeColor { get; }

		public Color BackColor { get; }

		public FontStyle FontStyle { get; }
	}

	public class ContentChangedEventArgs : EventArgs
	{
	}

	public delegate void ContentModifyingEventHandler(object sender, CancelEventArgs e);

	public delegate void ContentInsertedEventHandler(object sender, ContentChangedEventArgs e);

	public delegate void ContentRemovedEventHandler(object sender, ContentChangedEventArgs e);

	/// <summary>The lines of a syntax editor's text.</summary>
	public class TextBuffer
	{
		private readonly Control _owner;

		public TextBuffer(Control owner)
		{
			_owner = owner;
		}

		public ITokenMarker TokenMarker { get; set; }

		private string[] Lines => (_owner.Text ?? "").Split('\n');

		public int LineCount => Lines.Length;

		public int GetLineLength(int line) => Lines[line].Length;

		public int GetLineStartOffset(int line)
		{
			int offset = 0;
			for (int i = 0; i < line; i++)
				offset += Lines[i].Length + 1;
			return offset;
		}

		public int FindLineByOffset(int offset)
		{
			int line = 0;
			while (line < LineCount - 1 && GetLineStartOffset(line + 1) <= offset)
				line++;
			return line;
		}

		public string GetText(int offset, int length) => _owner.Text.Substring(offset, length);
	}

	public class SynEdControl : Control
	{
		private class TokenList : ITokenHandler
		{
			public readonly List<Token> Tokens = new List<Token>();

			public void HandleToken(byte id, int offset, int length, Graphics graphics, object tag)
			{
				if (id == Token.END)
					return;
				var token = new Token { Id = id, Offset = offset, Length = length };
				if (Tokens.Count > 0)
				{
					token.Prev = Tokens[Tokens.Count - 1];
					token.Prev.Next = token;
				}
				Tokens.Add(token);
			}
		}

		public SynEdControl()
		{
			Buffer = new TextBuffer(this);
			Controls.Add(TextArea);
		}

		public event ContentModifyingEventHandler ContentModifying;

		public event ContentInsertedEventHandler ContentInserted;

		public event ContentRemovedEventHandler ContentRemoved;

		public TextBuffer Buffer { get; }

		public Control TextArea { get; } = new Control();

		public Properties Properties { get; } = new Properties();

		public IntelliSense IntelliSense { get; private set; }

		public int IntelliSensePosition { get; private set; } = -1;

		public int CaretPosition { get; set; }

		public bool AcceptsEnter { get; set; }

		public bool AcceptsEscape { get; set; }

		public bool AcceptsTab { get; set; }

		public bool ControlReturnForNewline { get; set; }

		public short FirstLine { get; set; }

		public short HorizontalOffset { get; set; }

		public bool MultiSelect { get; set; }

		public bool Overwrite { get; set; }

		public bool PaintReadOnlyState { get; set; }

		public string SelectedText { get; set; }

		public Selection[] Selection { get; set; }

		public bool ShowZoomButtons { get; set; }

		public bool SingleLine { get; set; }

		public bool SingleLineCueEvenIfFocused { get; set; }

		public string SingleLineCueText { get; set; }

		public float ZoomFactor { get; set; }

		public bool CanUndo => false;

		public bool CanRedo => false;

		public bool CanCut => false;

		public bool CanCopy => false;

		public bool CanPaste => false;

		public bool CanDelete => false;

		public bool CanSelectAll => false;

		public void Undo() { }

		public void Redo() { }

		public void Cut() { }

		public void Copy() { }

		public void Paste() { }

		public void Delete() { }

		public void SelectAll() { }

		protected override void OnTextChanged(EventArgs e)
		{
			ContentModifying?.Invoke(this, new CancelEventArgs());
			base.OnTextChanged(e);
			ContentInserted?.Invoke(this, new ContentChangedEventArgs());
		}

		/// <summary>The token of line <paramref name="line"/> at <paramref name="lineOffset"/>, as the buffer's token marker marks it.</summary>
		public Token GetToken(int line, int lineOffset)
		{
			var tokens = new TokenList();
			Buffer.TokenMarker?.MarkTokens(null, null, tokens, line, (Text ?? "").Split('\n')[line], null, out _);
			return tokens.Tokens.Find(t => lineOffset >= t.Offset && lineOffset < t.Offset + t.Length);
		}

		public Token GetToken(int offset)
		{
			int line = Buffer.FindLineByOffset(offset);
			return GetToken(line, offset - Buffer.GetLineStartOffset(line));
		}

		public int FindScreenLineByOffset(int offset) => Buffer.FindLineByOffset(offset);

		public int GetScreenLineStartOffset(int screenLine) => Buffer.GetLineStartOffset(screenLine);

		public string GetSelectedText(Selection selection)
		{
			var range = (RangeSelection)selection;
			return Text.Substring(range.Start, range.End - range.Start);
		}

		public void SetSelection(Selection selection)
		{
			Selection = new[] { selection };
		}

		public void OpenIntelliSense(int position, IntelliSenseItem[] items)
		{
			IntelliSense = new IntelliSense(items);
			IntelliSensePosition = position;
		}

		public void CloseIntelliSense(bool accept)
		{
			IntelliSense = null;
			IntelliSensePosition = -1;
		}
	}

	public class SplitContainerEx : SplitContainer
	{
		public double RestoredSplitterRatio { get; set; }
	}

	public class VerticalTabControl : TabControl
	{
	}
}
