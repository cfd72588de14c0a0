/*
 * Describes the paired keywords and brackets of a structured-text style language as a fixed set of
 * BracketNode instances, linked into a graph of which token may follow which inside one block. The
 * static constructor calls AddLink once per allowed pair. Each call fills temporary forward and
 * backward lists and registers both nodes in a lookup table keyed by token id and upper-case text.
 * Once every link is added, the lists are frozen into each node's ForwardNodes and BackwardNodes
 * arrays. Callers then use Get to map a scanned token back to its shared node and walk those
 * arrays.
 */
using System.Collections.Generic;

namespace Zallevia.Robotics {

    /// <summary>
    /// Instances are created only by the static fields below, so each token text has exactly one
    /// object, and identity comparison is enough to tell nodes apart.
    /// </summary>
    internal class BracketNode {
        /// <summary>
        /// Parentheses and square brackets are flagged both as block and as parenthesis; they are
        /// the only nodes with IsParenthesis set.
        /// </summary>
        internal static readonly BracketNode LPAREN = new BracketNode(FTLTokenMarker.OPERATOR, "(", true, true);
        internal static readonly BracketNode RPAREN = new BracketNode(FTLTokenMarker.OPERATOR, ")", true, true);
        internal static readonly BracketNode LBRACKET = new BracketNode(FTLTokenMarker.OPERATOR, "[", true, true);
        internal static readonly BracketNode RBRACKET = new BracketNode(FTLTokenMarker.OPERATOR, "]", true, true);

        /// <summary>
        /// Keyword nodes keep their text in upper case, matching the upper-casing Get applies to
        /// looked-up text, so lookup ignores case.
        /// </summary>
        internal static readonly BracketNode CASE = new BracketNode(FTLTokenMarker.KEYWORD, "CASE", true, false);
        /// <summary>
        /// CONTINUE and EXIT are the only nodes created with IsBlock false; they appear solely as
        /// targets of loop links and have no forward nodes.
        /// </summary>
        internal static readonly BracketNode CONTINUE = new BracketNode(FTLTokenMarker.KEYWORD, "CONTINUE", false, false);
        internal static readonly BracketNode ELSE = new BracketNode(FTLTokenMarker.KEYWORD, "ELSE", true, false);
        internal static readonly BracketNode ELSIF = new BracketNode(FTLTokenMarker.KEYWORD, "ELSIF", true, false);
        internal static readonly BracketNode END_CASE = new BracketNode(FTLTokenMarker.KEYWORD, "END_CASE", true, false);
        internal static readonly BracketNode END_FOR = new BracketNode(FTLTokenMarker.KEYWORD, "END_FOR", true, false);
        internal static readonly BracketNode END_IF = new BracketNode(FTLTokenMarker.KEYWORD, "END_IF", true, false);
        internal static readonly BracketNode END_REPEAT = new BracketNode(FTLTokenMarker.KEYWORD, "END_REPEAT", true, false);
        internal static readonly BracketNode END_STRUCT = new BracketNode(FTLTokenMarker.KEYWORD, "END_STRUCT", true, false);
        internal static readonly BracketNode END_TYPE = new BracketNode(FTLTokenMarker.KEYWORD, "END_TYPE", true, false);
        internal static readonly BracketNode END_UNION = new BracketNode(FTLTokenMarker.KEYWORD, "END_UNION", true, false);
        internal static readonly BracketNode END_VAR = new BracketNode(FTLTokenMarker.KEYWORD, "END_VAR", true, false);
        internal static readonly BracketNode END_WHILE = new BracketNode(FTLTokenMarker.KEYWORD, "END_WHILE", true, false);
        internal static readonly BracketNode EXIT = new BracketNode(FTLTokenMarker.KEYWORD, "EXIT", false, false);
        internal static readonly BracketNode FOR = new BracketNode(FTLTokenMarker.KEYWORD, "FOR", true, false);
        internal static readonly BracketNode IF = new BracketNode(FTLTokenMarker.KEYWORD, "IF", true, false);
        internal static readonly BracketNode REPEAT = new BracketNode(FTLTokenMarker.KEYWORD, "REPEAT", true, false);
        internal static readonly BracketNode STRUCT = new BracketNode(FTLTokenMarker.KEYWORD, "STRUCT", true, false);
        internal static readonly BracketNode TYPE = new BracketNode(FTLTokenMarker.KEYWORD, "TYPE", true, false);
        internal static readonly BracketNode UNION = new BracketNode(FTLTokenMarker.KEYWORD, "UNION", true, false);
        internal static readonly BracketNode VAR = new BracketNode(FTLTokenMarker.KEYWORD, "VAR", true, false);
        internal static readonly BracketNode VAR_ACCESS = new BracketNode(FTLTokenMarker.KEYWORD, "VAR_ACCESS", true, false);
        internal static readonly BracketNode VAR_CONFIG = new BracketNode(FTLTokenMarker.KEYWORD, "VAR_CONFIG", true, false);
        internal static readonly BracketNode VAR_EXTERNAL = new BracketNode(FTLTokenMarker.KEYWORD, "VAR_EXTERNAL", true, false);
        internal static readonly BracketNode VAR_GLOBAL = new BracketNode(FTLTokenMarker.KEYWORD, "VAR_GLOBAL", true, false);
        internal static readonly BracketNode VAR_INPUT = new BracketNode(FTLTokenMarker.KEYWORD, "VAR_INPUT", true, false);
        internal static readonly BracketNode VAR_IN_OUT = new BracketNode(FTLTokenMarker.KEYWORD, "VAR_IN_OUT", true, false);
        internal static readonly BracketNode VAR_OUTPUT = new BracketNode(FTLTokenMarker.KEYWORD, "VAR_OUTPUT", true, false);
        internal static readonly BracketNode VAR_TEMP = new BracketNode(FTLTokenMarker.KEYWORD, "VAR_TEMP", true, false);
        internal static readonly BracketNode VAR_STAT = new BracketNode(FTLTokenMarker.KEYWORD, "VAR_STAT", true, false);
        internal static readonly BracketNode VAR_INST = new BracketNode(FTLTokenMarker.KEYWORD, "VAR_INST", true, false);
        internal static readonly BracketNode WHILE = new BracketNode(FTLTokenMarker.KEYWORD, "WHILE", true, false);
        /// <summary>
        /// The Text for the try family keeps the leading double underscore, so a token must carry
        /// exactly that text (in any case) to match.
        /// </summary>
        internal static readonly BracketNode TRY = new BracketNode(FTLTokenMarker.KEYWORD, "__TRY", true, false);
        internal static readonly BracketNode CATCH = new BracketNode(FTLTokenMarker.KEYWORD, "__CATCH", true, false);
        internal static readonly BracketNode FINALLY = new BracketNode(FTLTokenMarker.KEYWORD, "__FINALLY", true, false);
        internal static readonly BracketNode ENDTRY = new BracketNode(FTLTokenMarker.KEYWORD, "__ENDTRY", true, false);

        /// <summary>
        /// Maps an (token id, upper-case text) key to its node. It is assigned in the static
        /// constructor, after all the static node fields above have been initialised in textual
        /// order.
        /// </summary>
        private static readonly Dictionary<Id, BracketNode> ALL_BRACKET_NODES;

        internal byte TokenId { get; private set; }
        internal string Text {
            get;
        }
        internal bool IsBlock { get; private set; }
        internal bool IsParenthesis { get; private set; }
        /// <summary>
        /// Nodes that may follow this one in the same block, in the order their links were added.
        /// For example, IF gives [ELSE, ELSIF, END_IF]. It stays null for nodes that only close or
        /// interrupt a block, such as RPAREN, END_IF or EXIT.
        /// </summary>
        internal BracketNode[] ForwardNodes { get; private set; }
        /// <summary>
        /// Nodes this one may follow, in link order. For example, ELSE gives [CASE, IF, ELSIF]. It
        /// stays null for pure openers such as IF, FOR or VAR.
        /// </summary>
        internal BracketNode[] BackwardNodes { get; private set; }

        /// <summary>
        /// Builds the link graph once per process, before any member of the class is used; the
        /// temporary lists exist only while the links are gathered.
        /// </summary>
        static BracketNode() {
            Dictionary<BracketNode, List<BracketNode>> AllForwardNodesToConstruct = new Dictionary<BracketNode, List<BracketNode>>();
            Dictionary<BracketNode, List<BracketNode>> AllBackwardNodesToConstruct = new Dictionary<BracketNode, List<BracketNode>>();
            ALL_BRACKET_NODES = new Dictionary<Id, BracketNode>();

            AddLink(LPAREN, RPAREN, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(LBRACKET, RBRACKET, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            // ELSE is shared by CASE and IF, so it links forward to both END_IF and END_CASE; a
            // caller must use the enclosing opener to tell which closer applies.
            AddLink(CASE, END_CASE, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(CASE, ELSE, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(ELSE, END_IF, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(ELSE, END_CASE, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(IF, ELSE, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(IF, ELSIF, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(IF, END_IF, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            // ELSIF links to itself, which allows any number of ELSIF branches in a row between IF
            // and ELSE or END_IF.
            AddLink(ELSIF, ELSIF, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(ELSIF, ELSE, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(ELSIF, END_IF, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(FOR, END_FOR, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(FOR, EXIT, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(FOR, CONTINUE, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(REPEAT, END_REPEAT, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(REPEAT, EXIT, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(REPEAT, CONTINUE, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(WHILE, END_WHILE, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(WHILE, EXIT, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(WHILE, CONTINUE, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(STRUCT, END_STRUCT, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(UNION, END_UNION, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(TYPE, END_TYPE, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            // All VAR_* section openers share the single END_VAR closer, so END_VAR.BackwardNodes
            // lists the eleven openers in this order.
            AddLink(VAR, END_VAR, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(VAR_ACCESS, END_VAR, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(VAR_CONFIG, END_VAR, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(VAR_EXTERNAL, END_VAR, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(VAR_GLOBAL, END_VAR, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(VAR_INPUT, END_VAR, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(VAR_IN_OUT, END_VAR, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(VAR_OUTPUT, END_VAR, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(VAR_TEMP, END_VAR, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(VAR_STAT, END_VAR, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(VAR_INST, END_VAR, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            // The try chain allows TRY then optionally CATCH, then optionally FINALLY, then
            // ENDTRY; each earlier node links to every later one, so either middle part may be
            // skipped.
            AddLink(TRY, CATCH, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(TRY, ENDTRY, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(TRY, FINALLY, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(CATCH, ENDTRY, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(CATCH, FINALLY, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);
            AddLink(FINALLY, ENDTRY, AllForwardNodesToConstruct, AllBackwardNodesToConstruct, ALL_BRACKET_NODES);

            // Arrays are set only for nodes that appear as a start (forward) or as an end
            // (backward) of some link; every other array property keeps its default of null.
            foreach (KeyValuePair<BracketNode, List<BracketNode>> kvp in AllForwardNodesToConstruct) {
                kvp.Key.ForwardNodes = kvp.Value.ToArray();
            }
            foreach (KeyValuePair<BracketNode, List<BracketNode>> kvp in AllBackwardNodesToConstruct) {
                kvp.Key.BackwardNodes = kvp.Value.ToArray();
            }
        }

        /// <summary>
        /// Records one directed link, so that endNode may follow startNode. The link is added to
        /// startNode's forward list and to endNode's backward list, creating each list on first
        /// use. Both nodes are also registered for lookup. List order follows call order.
        /// </summary>
        private static void AddLink(BracketNode startNode, BracketNode endNode, Dictionary<BracketNode, List<BracketNode>> allForwardNodes, Dictionary<BracketNode, List<BracketNode>> allBackwardNodes, Dictionary<Id, BracketNode> allNodes) {
            List<BracketNode> lst;
            // On a miss, TryGetValue sets lst to null, which is why the null check decides whether
            // a new list is needed.
            allForwardNodes.TryGetValue(startNode, out lst);
            if (lst == null) {
                lst = allForwardNodes[startNode] = new List<BracketNode>();
            }
            lst.Add(endNode);

            allBackwardNodes.TryGetValue(endNode, out lst);
            if (lst == null) {
                lst = allBackwardNodes[endNode] = new List<BracketNode>();
            }
            lst.Add(startNode);

            // The indexer overwrites, so a node that takes part in several links is registered
            // again harmlessly under the same key.
            allNodes[new Id(startNode)] = startNode;
            allNodes[new Id(endNode)] = endNode;
        }

        /// <summary>
        /// ForwardNodes and BackwardNodes are not set here; only the static constructor fills them,
        /// after all links are known.
        /// </summary>
        private BracketNode(byte tokenId, string text, bool isBlock, bool isParenthesis) {
            this.TokenId = tokenId;
            this.Text = text;
            this.IsBlock = isBlock;
            this.IsParenthesis = isParenthesis;
        }

        /// <summary>
        /// Identity equality works because every node is a unique static instance; it also makes
        /// the node-keyed dictionaries in the static constructor treat each instance as its own
        /// key.
        /// </summary>
        public override bool Equals(object obj) {
            return ReferenceEquals(this, obj);
        }

        /// <summary>
        /// Hashing by Text agrees with identity equality, because the same instance always has the
        /// same text.
        /// </summary>
        public override int GetHashCode() {
            return Text.GetHashCode();
        }

        public override string ToString() {
            return this.Text;
        }

        /// <summary>
        /// Returns the shared node for a scanned token, or null when the pair is not a known
        /// bracket. For example, Get(FTLTokenMarker.KEYWORD, "end_if") builds the key "END_IF" and
        /// returns END_IF. The same text with a different token id returns null.
        /// </summary>
        internal static BracketNode Get(byte tokenId, string text) {
            BracketNode bracketBegin;
            ALL_BRACKET_NODES.TryGetValue(new Id(tokenId, text), out bracketBegin);
            return bracketBegin;
        }

        /// <summary>
        /// Lookup key that pairs the token id with the text, so the same word under a different
        /// token id resolves to no node.
        /// </summary>
        private class Id {
            private byte _tokenId;
            private string _text;

            internal Id(byte tokenId, string text) {
                _tokenId = tokenId;
                // Upper-casing with the invariant culture makes lookup case-insensitive regardless
                // of the current culture. A null text throws here.
                _text = text.ToUpperInvariant();
            }

            internal Id(BracketNode node) {
                _tokenId = node.TokenId;
                // No upper-casing is needed here, since every node's Text is already written in
                // upper case.
                _text = node.Text;
            }

            /// <summary>
            /// Both fields must match; the type test first makes a null or foreign object compare
            /// unequal instead of failing on the cast.
            /// </summary>
            public override bool Equals(object obj) {
                return obj is Id && _tokenId == ((Id)obj)._tokenId && _text == ((Id)obj)._text;
            }

            /// <summary>
            /// Only the text is hashed. Keys that share a text but differ in token id fall into the
            /// same bucket and are separated by Equals.
            /// </summary>
            public override int GetHashCode() {
                return _text.GetHashCode();
            }
        }
    }
}
