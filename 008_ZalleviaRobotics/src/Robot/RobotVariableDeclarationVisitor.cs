/*
 * Walks a language-model syntax tree and checks each variable declaration list against FTL rules:
 * arrays must be one-dimensional with integer literal borders, base types must come from a fixed
 * list, and names must be valid FTL identifiers. Problems are reported through AddError and
 * AddWarning on the declaration nodes themselves rather than returned. Recursion happens only
 * through sequence, expression and assignment nodes. Every other visit method is empty, so
 * declarations inside loops, branches or case statements are not reached. ValidVariableNames is
 * cleared for each declaration list, so it holds only the names from the last list analyzed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core.LanguageModel;
using Zallevia.Robotics.Resources;

namespace Zallevia.Robotics.Robot
{
    /// <summary>
    /// Analyze the whole AST and check only the DeclarationStatements against restrictions in FTL for variable declaration.
    /// </summary>
    public class RobotVariableDeclarationVisitor : IExprVisitor2
    {
        /// <summary>
        /// The declared base type's text is matched against this list case-insensitively, so "real"
        /// matches "REAL". The whole list is also joined with ", " into the invalid-datatype error
        /// message.
        /// </summary>
        readonly List<String> VALID_DATATYPES = new List<String>() {
            "BOOL",
            "REAL",
            "DINT",
            "STRING(255)",
            "FTL_STRING",
            "CARTPOS",
            "AXISPOS",
            "FRAMEITF",
            "DYNAMICTYPE",
            "WRISTMODE",
            "ELBOWMODE",
            "SHOULDERMODE"};

        /// <summary>
        /// Gets the valid names of declared variables. (Those that can be used in FTL)
        /// </summary>
        public List<String> ValidVariableNames { get; } = new List<String>();

        #region IExprVisitor2 Members

        public void visit( ISequenceStatement seq )
        {
            // Each statement is visited before it is checked, so a statement that is itself a
            // sequence re-enters this method through AcceptVisitor.
            foreach ( var st in seq.Statements )
            {
                st.AcceptVisitor( this );
                // Because analysis clears ValidVariableNames first, only the names of the last
                // declaration list in a sequence survive.
                if ( st is IVariableDeclarationListStatement )
                {
                    var varDeclListStatement = st as IVariableDeclarationListStatement;
                    AnalyzeDeclarationStatement( varDeclListStatement );
                }
            }
        }

        public void visit( IExpressionStatement expstat )
        {
            expstat.Expression.AcceptVisitor( this );
        }

        /// <summary>
        /// Both sides are visited, but the leaf handlers do nothing. Expressions therefore add no
        /// names and no errors; only declaration lists do.
        /// </summary>
        public void visit( IAssignmentExpression assign )
        {
            assign.LValue.AcceptVisitor( this );
            assign.RValue.AcceptVisitor( this );
        }

        /// <summary>
        /// This handler and all the handlers below are empty. Their subtrees are not traversed,
        /// including any sequences nested inside loops, branches or case statements.
        /// </summary>
        public void visit( IVariableExpression variable )
        {
        }

        public void visit( IWhileStatement whilst )
        {
        }

        public void visit( IForStatement forloop )
        {
        }

        public void visit( IRepeatStatement repeat )
        {
        }

        public void visit( IExitStatement exit )
        {
        }

        public void visit( IContinueStatement cont )
        {
        }

        public void visit( IIfStatement ifst )
        {
        }

        public void visit( IReturnStatement returnst )
        {
        }

        public void visit( IJumpStatement gotost )
        {
        }

        public void visit( ILabelStatement label )
        {
        }

        public void visit( ICommentStatement comment )
        {
        }

        public void visit( IPragmaStatement pragma )
        {
        }

        public void visit( ICallExpression call )
        {
        }

        public void visit( IOperatorExpression op )
        {
        }

        public void visit( IConversionExpression conv )
        {
        }

        public void visit( IThisExpression thisexp )
        {
        }

        public void visit( IBaseExpression baseexp )
        {
        }

        public void visit( ILiteralExpression literal )
        {
        }

        public void visit( IAddressExpression address )
        {
        }

        public void visit( IIndexAccessExpression indexaccess )
        {
        }

        public void visit( ICompoAccessExpression compo )
        {
        }

        public void visit( IDeRefAccessExpression deref )
        {
        }

        public void visit( IGlobalScopeExpression globexp )
        {
        }

        public void visit( IEmptyStatement empty )
        {
        }

        public void visit( ICaseRangeExpression caserange )
        {
        }

        public void visit( ICaseLabelStatement caselabel )
        {
        }

        public void visit( ICaseStatement casest )
        {
        }

        public void visit( IBreakPointStatement bpstate )
        {
        }

        public void visit( IDefineReference defref )
        {
        }

        public void visit( IVariableReference varref )
        {
        }

        public void visit( ITypeReference typeref )
        {
        }

        public void visit( IPouReference pouref )
        {
        }

        public void visit( IDefinedExpression defexp )
        {
        }

        public void visit( IPragmaOperatorExpression popexp )
        {
        }

        public void visit( IPragmaIfStatement pifst )
        {
        }

        public void visit( IDefineStatement defstate )
        {
        }

        public void visit( IHasTypeExpression hastype )
        {
        }

        public void visit( IHasAttributeExpression hasattribute )
        {
        }

        public void visit( IHasValueExpression hasvalue )
        {
        }

        public void visit( IPragmaAssertion assertion )
        {
        }

        public void visit( IHasConstantValueExpression hasvalue )
        {
        }

        #endregion IExprVisitor2 Members

        /// <summary>
        /// Analyzes the declaration statement for any kind of errors and warnings.
        /// </summary>
        /// <param name="varDeclListStatement">The variable declaration statement.</param>
        private void AnalyzeDeclarationStatement( IVariableDeclarationListStatement varDeclListStatement )
        {
            // only normal variables allowed -> reset variable name list everytime a new varlist statement is passed
            ValidVariableNames.Clear();

            // Each declaration in the list is checked independently, and errors are attached to
            // that declaration only.
            foreach ( var varDeclStatement in varDeclListStatement.Declarations )
            {
                // A declaration without a declared type is skipped entirely, adding neither names
                // nor errors.
                if ( varDeclStatement.DeclaredType != null )
                {
                    // Each failed check turns this false, but all checks still run. One
                    // declaration can therefore collect several errors before its names are
                    // finally rejected.
                    var isvalidDeclaration = true; // sentinel

                    // array dimension check
                    if ( varDeclStatement.DeclaredType is IArrayType )
                    {
                        // For example, ARRAY[1..3, 1..4] has two dimensions, so the next check
                        // reports an error naming the count 2.
                        var arrayType = (IArrayType) varDeclStatement.DeclaredType;

                        // only 1-dimensional arrays allowed in FTL
                        if ( arrayType.Dimensions.Length != 1 )
                        {
                            isvalidDeclaration = false;
                            varDeclStatement.AddError( String.Format( Zallevia.Robotics.Resources.Resources.Error_FTL_InvalidArrayDimensions, arrayType.Dimensions.Length ) );
                        }

                        // borders lower and upper must be integer literals
                        var lowerborderstr = arrayType.Dimensions.First().LowerBorder.ToString();
                        // Only the first dimension's borders are tested, using their text form. A
                        // literal such as 0 or 10 parses as an integer, while a named constant
                        // does not.
                        var upperborderstr = arrayType.Dimensions.First().UpperBorder.ToString();
                        Int32 lowerborderint; // these will be unused, but they are necessary for TryParse()
                        Int32 upperborderint;
                        // The && short-circuits, so the upper border is not parsed when the lower
                        // one fails. The message still shows both border texts.
                        if ( !( Int32.TryParse( lowerborderstr, out lowerborderint ) && Int32.TryParse( upperborderstr, out upperborderint ) ) )
                        {
                            isvalidDeclaration = false;
                            // The message combines the invalid-identifier prefix with the
                            // array-borders text, which names the declared type and both borders.
                            varDeclStatement.AddError( String.Format( "{0}: ", Zallevia.Robotics.Resources.Resources.Error_FTL_InvalidIdentifier ) + String.Format( Resources.Resources.Error_FTL_InvalidArrayBorders, varDeclStatement.DeclaredType, lowerborderstr, upperborderstr ) );
                        }
                    }

                    // declared variable type restriction
                    var type = varDeclStatement.DeclaredType.BaseType.ToString();

                    // it always makes sense to restrict the datatypes before the variablename restriction is applied
                    if ( !VALID_DATATYPES.Contains( type, StringComparer.InvariantCultureIgnoreCase ) )
                    {
                        // For example, a base type such as LREAL, which is not in VALID_DATATYPES,
                        // marks the declaration invalid, and the error lists every allowed type.
                        isvalidDeclaration = false;
                        varDeclStatement.AddError( String.Format( Zallevia.Robotics.Resources.Resources.Error_FTL_InvalidDatatype, varDeclStatement.DeclaredType, String.Join( ", ", VALID_DATATYPES ) ) );
                    }

                    // only validate variable names on valid variable declarations that do not conflict with restriction rules
                    if ( isvalidDeclaration )
                    {
                        // This point is reached only when all earlier checks passed. An invalid
                        // declaration contributes none of its names to ValidVariableNames.
                        var varNameIdentifiers = varDeclStatement.VariableNames;

                        foreach ( var varname in varNameIdentifiers )
                        {
                            // Any exception from the identifier check becomes an error on the
                            // declaration instead of escaping the visitor, and the loop continues
                            // with the next name.
                            try
                            {
                                if ( Common.IsValidFTLIdentifier( varname.ToString() ) )
                                {
                                    ValidVariableNames.Add( varname.ToString() );
                                    // A STRING(255) variable is still accepted and added to
                                    // ValidVariableNames, but it also gets a warning naming the
                                    // variable.
                                    if ( type == "STRING(255)" )
                                    {
                                        varDeclStatement.AddWarning( String.Format( Zallevia.Robotics.Resources.Resources.Warning_FTL_DoNotUseString255, varname.ToString() ) );
                                    }
                                }
                                else
                                {
                                    // A name that fails the FTL identifier rules is reported with
                                    // a hint about the restrictions and is not added to
                                    // ValidVariableNames.
                                    varDeclStatement.AddError( String.Format( "{0}: {1}. {2}.",
                                        Zallevia.Robotics.Resources.Resources.Error_FTL_InvalidIdentifier,
                                        varname.ToString(),
                                        Zallevia.Robotics.Resources.Resources.Error_FTL_ConsiderRestrictions ) );
                                }
                            }
                            catch ( ArgumentNullException )
                            {
                                // The name is rendered only if it is non-null, so building this
                                // message cannot itself fail on a null name.
                                varDeclStatement.AddError( String.Format( "{0}: '{1}'. {2}.",
                                    Zallevia.Robotics.Resources.Resources.Error_FTL_InvalidIdentifier,
                                    ( varname != null ? varname.ToString() : null ),
                                    Zallevia.Robotics.Resources.Resources.Error_FTL_VariableNameNull ) );
                            }
                            catch ( ArgumentOutOfRangeException )
                            {
                                // Out-of-range failures are reported as a name that is too long,
                                // and the message includes Common.MAX_IDENTIFIER_LENGTH.
                                varDeclStatement.AddError( String.Format( "{0}: '{1}'. {2} ({3}).",
                                    Zallevia.Robotics.Resources.Resources.Error_FTL_InvalidIdentifier,
                                    ( varname != null ? varname.ToString() : null ),
                                    Zallevia.Robotics.Resources.Resources.Error_FTL_VariableNameTooLong,
                                    Common.MAX_IDENTIFIER_LENGTH ) );
                            }
                            catch ( Exception )
                            {
                                // Any other exception produces the same text as an ordinary
                                // rejected identifier.
                                varDeclStatement.AddError( String.Format( "{0}: {1}. {2}.",
                                    Zallevia.Robotics.Resources.Resources.Error_FTL_InvalidIdentifier,
                                    varname.ToString(),
                                    Zallevia.Robotics.Resources.Resources.Error_FTL_ConsiderRestrictions ) );
                            }
                        }
                    }
                }
            }
        }
    }
}
