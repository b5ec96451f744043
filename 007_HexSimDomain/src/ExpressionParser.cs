/*
 * Turns an infix arithmetic expression into space-separated postfix text and, separately, checks
 * whether an expression compiles as C# by wrapping it in a generated class. A parser instance
 * tokenizes its stored string with GetToken, which advances the shared cursor pos_. infix2postfix
 * consumes those tokens with an operator stack and uses priority to decide when operators leave
 * the stack. BuildClass is static and needs no instance: Initialize first rewrites known function
 * names into Math or Calculator calls, then CodeDom builds the class, compiles it in memory and
 * reports whether compilation succeeded.
 */
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using Microsoft.CSharp;

namespace HexSimDomain
{
    /// <summary>
    /// An instance is single-use: pos_ only moves forward, so a second infix2postfix call finds no
    /// tokens and returns an empty string.
    /// </summary>
    public class ExpressionParser
    {
        /// <summary>
        /// Token categories from GetToken: NUM is a run of digits and dots, DEL a single operator,
        /// parenthesis or comma, VAR and FUNC a run of letters split by membership in funcList_,
        /// ERR any other character, and UNKNOWN marks end of input and stops infix2postfix.
        /// </summary>
        public enum TokenType
        {
            UNKNOWN,
            NUM,
            DEL,
            VAR,
            FUNC,
            ERR
        }
        private string infixExpression_;
        /// <summary>
        /// Index of the next unread character; shared by successive GetToken calls and never reset.
        /// </summary>
        private int pos_;

        public ExpressionParser(string infixExpression)
        {
            infixExpression_ = infixExpression;
            pos_ = 0;
            // The functions_ field initializer runs before this constructor body, so the array is
            // already filled when it is copied into the lookup list.
            funcList_ = new List<string>(functions_);
        }

        /// <summary>
        /// Names that GetToken classifies as FUNC; the lookup is exact and case-sensitive, so "sin"
        /// lexes as a VAR.
        /// </summary>
        private string[] functions_ = { "Sin", "Cos", "Tan",
                    "ASin", "ACos", "ATan", "ATan2",
                    "Sinh", "Cosh", "Tanh",
                    "Exp", "Log", "Log10", "Sqrt",
                    "Floor", "Ceil", "Abs", "Pow", "Thresh", "Min", "Max",
                    "Cond","posdev", "bnldev", "gasdev", "rand" };
        private List<string> funcList_;

        /// <summary>
        /// Characters that each form a one-character DEL token; isOp accepts the same set minus the
        /// parentheses and the comma.
        /// </summary>
        private bool isDelim(char c)
        {
            return ((c == '+') || (c == '-') || (c == '*') || (c == '/')
                || (c == '(') || (c == ')') || (c == ',') || (c == '%') || (c == '^') || (c == '='));
        }

        private bool isOp(char c)
        {
            return (c == '+') || (c == '-') || (c == '*') || (c == '/') || (c == '%') || (c == '^') || (c == '=');
        }

        /// <summary>
        /// Reads one token starting at pos_ and leaves pos_ after it and any trailing whitespace,
        /// returning the category paired with the token text. At end of input it returns UNKNOWN
        /// with empty text; a NUL character also yields UNKNOWN without advancing, so conversion
        /// stops there too.
        /// </summary>
        private KeyValuePair<TokenType, string> GetToken()
        {
            TokenType tt = TokenType.UNKNOWN;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (pos_ >= infixExpression_.Length)
                return new KeyValuePair<TokenType, string>(TokenType.UNKNOWN, "");

            // Skips leading whitespace before classifying the first character.
            for (; pos_ < infixExpression_.Length && char.IsWhiteSpace(infixExpression_[pos_]); pos_++);

            if (isDelim(infixExpression_[pos_]))
            {
                tt = TokenType.DEL;
                sb.Append(infixExpression_[pos_++]);
            }
            else if (char.IsDigit(infixExpression_[pos_]) || '.' == infixExpression_[pos_])
            {
                // Numbers take the whole run of digits and dots, e.g. "3.14" in "3.14*r" becomes
                // NUM "3.14" and leaves pos_ on '*'.
                tt = TokenType.NUM;
                while (pos_ < infixExpression_.Length && (char.IsDigit(infixExpression_[pos_]) || '.' == infixExpression_[pos_]))
                    sb.Append(infixExpression_[pos_++]);
            }
            else if (char.IsLetter(infixExpression_[pos_]))
            {
                // Identifiers are letters only, so a digit ends the name; the word becomes FUNC
                // when funcList_ holds it and VAR otherwise, e.g. "Max" is FUNC and "x" is VAR.
                while (pos_ < infixExpression_.Length && char.IsLetter(infixExpression_[pos_]))
                    sb.Append(infixExpression_[pos_++]);
                if (funcList_.Contains(sb.ToString()))
                    tt = TokenType.FUNC;
                else
                    tt = TokenType.VAR;
            }
            else if (infixExpression_[pos_] == 0)
                ;
            else
            {
                // The character is consumed so scanning can continue; infix2postfix matches none
                // of its branches for an ERR token, so it adds nothing to the output.
                pos_++;
                tt = TokenType.ERR;
                sb.Append("Bad Expression");
            }

            // Skipping trailing whitespace here lets pos_ reach the end after the last token, so
            // the next call returns UNKNOWN.
            for (; pos_ < infixExpression_.Length && char.IsWhiteSpace(infixExpression_[pos_]); pos_++);

            KeyValuePair<TokenType, string> retVal = new KeyValuePair<TokenType, string>(tt, sb.ToString());

            return retVal;
        }

        /// <summary>
        /// Binding strength used while popping the stack: "=" 1, "+" "-" 2, "*" "/" "%" 3, "^" 4.
        /// Anything else, including "(" and function names, gets 0, lower than every operator, so
        /// the popping loop in infix2postfix stops at them.
        /// </summary>
        private int priority(string token)
        {
            if (token == "=")
                return 1;
            if (token == "+" || token == "-")
                return 2;
            if (token == "*" || token == "/" || token == "%")
                return 3;
            if (token == "^")
                return 4;

            return 0;
        }

        /// <summary>
        /// Shunting-yard conversion: operands go straight to the output, operators and function
        /// names wait on the stack, and every emitted token is followed by one space. Example "a +
        /// b * c": a out, + pushed, b out, * pushed because + (2) binds less than * (3), c out,
        /// then the stack empties as "* +", giving "a b c * + ".
        /// </summary>
        public string infix2postfix()
        {
            KeyValuePair<TokenType, string> tok = GetToken();
            System.Text.StringBuilder postfix = new System.Text.StringBuilder();
            Stack<string> stack = new Stack<string>();
            while (tok.Key != TokenType.UNKNOWN)
            {
                // A function name waits on the stack until the ')' that closes its argument list.
                if (tok.Key == TokenType.FUNC)
                    stack.Push(tok.Value);
                else if (tok.Key == TokenType.VAR || tok.Key == TokenType.NUM)
                {
                    postfix.Append(tok.Value);
                    postfix.Append(' ');
                }
                else
                {
                    if (tok.Key == TokenType.DEL && tok.Value[0] == '(')
                        stack.Push("(");
                    else if (tok.Key == TokenType.DEL && tok.Value[0] == ')')
                    {
                        // Pops operators back to the matching "(" and then drops it; parentheses
                        // must balance, because with no "(" left Stack.Peek throws
                        // InvalidOperationException once the stack is empty.
                        while (stack.Peek() != "(")
                        {
                            postfix.Append(stack.Pop());
                            postfix.Append(' ');
                        }
                        stack.Pop();
                        // If a function name sits under the removed "(", the call is complete and
                        // the name follows its arguments, e.g. "Max(a, b)" gives "a b Max ".
                        if (stack.Count > 0 && funcList_.Contains(stack.Peek()))
                        {
                            postfix.Append(stack.Pop());
                            postfix.Append(' ');
                        }
                    }
                    else if (tok.Key == TokenType.DEL && tok.Value[0] == ',')
                    {
                        // A comma flushes the pending operators of the current argument but keeps
                        // the "(" so the closing ')' still finds it.
                        while (stack.Peek() != "(")
                        {
                            postfix.Append(stack.Pop());
                            postfix.Append(' ');
                        }
                    }
                    else if ((tok.Key == TokenType.DEL) && isOp(tok.Value[0]))
                    {
                        if (stack.Count == 0)
                            stack.Push(tok.Value);
                        else
                        {
                            // Pops while the stacked operator binds at least as tightly, so equal
                            // priorities associate left: "a - b - c" gives "a b - c - ".
                            while (stack.Count > 0 && priority(stack.Peek()) >= priority(tok.Value))
                            {
                                postfix.Append(stack.Pop());
                                postfix.Append(' ');
                            }
                            stack.Push(tok.Value);
                        }
                    }
                }
                tok = GetToken();
            }
            // Operators still waiting at end of input are emitted last, top of the stack first.
            while (stack.Count != 0)
            {
                postfix.Append(stack.Pop());
                postfix.Append(' ');
            }
            return postfix.ToString();
        }

        /// <summary>
        /// Rewrites function names into calls the generated C# can resolve, by plain case-sensitive
        /// substring replacement over the whole text. Names that contain a shorter name are first
        /// swapped for temporary markers, so "ASin" is not turned into "AMath.Sin" by the Sin rule;
        /// ATan2 is replaced before ATan for the same reason.
        /// </summary>
        private static string Initialize(string expression)
        {
            expression = expression.Replace("ASin", "**1**");
            expression = expression.Replace("ACos", "**2**");
            expression = expression.Replace("ATan2", "**3**");
            expression = expression.Replace("ATan", "**4**");
            expression = expression.Replace("Sinh", "**5**");
            expression = expression.Replace("Cosh", "**6**");
            expression = expression.Replace("Tanh", "**7**");
            expression = expression.Replace("Log10", "**8**");

            expression = expression.Replace("Sin", "Math.Sin");
            expression = expression.Replace("Cos", "Math.Cos");
            expression = expression.Replace("Tan", "Math.Tan");
            expression = expression.Replace("Exp", "Math.Exp");
            expression = expression.Replace("Log", "Math.Log");
            expression = expression.Replace("Sqrt", "Math.Sqrt");
            expression = expression.Replace("Floor", "Math.Floor");
            expression = expression.Replace("Ceil", "Math.Ceiling");
            expression = expression.Replace("Abs", "Math.Abs");
            expression = expression.Replace("Pow", "Math.Pow");
            expression = expression.Replace("Min", "Math.Min");
            expression = expression.Replace("Max", "Math.Max");
            // Cond, PosDev and BnlDev map to static methods that BuildClass generates inside
            // Calculator; the argument-free gasdev and rand spellings all map to Calculator.noarg.
            expression = expression.Replace("Cond", "Calculator.cond");

            expression = expression.Replace("PosDev", "Calculator.posdev");
            expression = expression.Replace("BnlDev", "Calculator.bnldev");
            expression = expression.Replace("GasDev", "Calculator.noarg");
            expression = expression.Replace("Rand", "Calculator.noarg");
            expression = expression.Replace("gasdev", "Calculator.noarg");
            expression = expression.Replace("rand", "Calculator.noarg");

            // Markers become their Math calls only after all plain names are done, so no later
            // rule can alter the result.
            expression = expression.Replace("**1**", "Math.Asin");
            expression = expression.Replace("**2**", "Math.Acos");
            expression = expression.Replace("**3**", "Math.Atan2");
            expression = expression.Replace("**4**", "Math.Atan");
            expression = expression.Replace("**5**", "Math.Sinh");
            expression = expression.Replace("**6**", "Math.Cosh");
            expression = expression.Replace("**7**", "Math.Tanh");
            expression = expression.Replace("**8**", "Math.Log10");

            return expression;
        }

        /// <summary>
        /// Builds C# source for a public class ExpressionEvaluator.Calculator whose Calculate
        /// method returns the rewritten expression, compiles it in memory and returns true only
        /// when the compiler reports no errors. Each entry of variableNames becomes a private
        /// double field, so the expression can name it directly; a duplicate or non-identifier name
        /// makes compilation fail. The compiled assembly is not kept, so the result only tells
        /// whether the expression compiles.
        /// </summary>
        public static bool BuildClass(string expression, string[] variableNames)
        {
            //Initialize the expression
            expression = Initialize(expression);

            //Create the target stream to put the code
            var targetStream = new System.Text.StringBuilder();
            // Generated source collects in targetStream, which stays readable after the writer is
            // closed below.
            var target = new StringWriter(targetStream);

            //Create a CodeCompiler
            CSharpCodeProvider codeProvider = new CSharpCodeProvider();
            ICodeGenerator code = codeProvider.CreateGenerator(target);
            CodeGeneratorOptions options = new CodeGeneratorOptions();

            //Create the namespace
            CodeNamespace space = new CodeNamespace("ExpressionEvaluator");
            space.Imports.Add(new CodeNamespaceImport("System"));

            //Createe the class
            CodeTypeDeclaration delegateClass = new CodeTypeDeclaration();

            //Set class attributes
            delegateClass.IsClass = true;
            delegateClass.Name = "Calculator";
            delegateClass.Attributes = MemberAttributes.Public;

            //Define the answer as a field
            CodeMemberField answerField = new CodeMemberField("System.double", "answer");
            answerField.Attributes = MemberAttributes.Private;
            delegateClass.Members.Add(answerField);

            //Create a constructor for the class
            CodeConstructor delegateConstructor = new CodeConstructor();
            delegateConstructor.Attributes = MemberAttributes.Public;
            delegateConstructor.Comments.Add(new CodeCommentStatement("Default Constructor for class", true));
            delegateConstructor.Statements.Add(new CodeSnippetStatement("//TODO: implement default constructor"));
            delegateClass.Members.Add(delegateConstructor);

            //Create a public property for the answer
            CodeMemberProperty property = new CodeMemberProperty();
            property.Name = "Answer";
            property.Type = new CodeTypeReference("System.double");
            property.GetStatements.Add(new CodeMethodReturnStatement(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "answer")));
            delegateClass.Members.Add(property);

            //Create a calculate method
            CodeMemberMethod calculateMethod = new CodeMemberMethod();
            // Calculate is an instance method so the expression can read the per-variable instance
            // fields; the expression text is inserted verbatim as a snippet, so whatever
            // Initialize leaves must already be valid C#.
            calculateMethod.Name = "Calculate";
            calculateMethod.ReturnType = new CodeTypeReference(typeof(double));
            calculateMethod.Comments.Add(new CodeCommentStatement("Calculate an expression", true));
            calculateMethod.Attributes = MemberAttributes.Public;

            //Add the expression to the method
            calculateMethod.Statements.Add(new CodeMethodReturnStatement(new CodeSnippetExpression(expression)));
            delegateClass.Members.Add(calculateMethod);

            //Add a conditional method
            CodeMemberMethod cond = new CodeMemberMethod();
            cond.Name = "cond";
            cond.ReturnType = new CodeTypeReference(typeof(double));
            cond.Parameters.Add(new CodeParameterDeclarationExpression(typeof(double), "arg1"));
            cond.Parameters.Add(new CodeParameterDeclarationExpression(typeof(double), "arg2"));
            cond.Parameters.Add(new CodeParameterDeclarationExpression(typeof(double), "arg3"));
            cond.Comments.Add(new CodeCommentStatement("Conditional method", true));
            cond.Attributes = MemberAttributes.Static | MemberAttributes.Public;
            // The generated cond returns arg2 when arg1 > 0 and arg3 otherwise; Cond(...) in an
            // expression reaches it through the Calculator.cond rewrite.
            CodeExpression conditionStatement = new CodeSnippetExpression("arg1 > 0");
            CodeStatement conditionCode;
            conditionCode = new CodeConditionStatement(conditionStatement, new CodeStatement[] { new CodeMethodReturnStatement(new CodeSnippetExpression("arg2")) }, new CodeStatement[] { new CodeMethodReturnStatement(new CodeSnippetExpression("arg3")) });
            cond.Statements.Add(conditionCode);
            delegateClass.Members.Add(cond);

            //Define the variables
            foreach (string varName in variableNames)
            {
                // The field name is taken verbatim from the caller.
                CodeMemberField varField = new CodeMemberField("System.double", varName);
                varField.Attributes = MemberAttributes.Private;
                delegateClass.Members.Add(varField);
            }

            //Add a posdev
            CodeMemberMethod posdev = new CodeMemberMethod();
            posdev.Name = "posdev";
            posdev.ReturnType = new CodeTypeReference(typeof(double));
            posdev.Parameters.Add(new CodeParameterDeclarationExpression(typeof(double), "arg1"));
            posdev.Statements.Add(new CodeMethodReturnStatement(new CodeSnippetExpression("arg1")));
            // Static and public so the Calculator-qualified calls written by Initialize resolve
            // from inside Calculate.
            posdev.Attributes = MemberAttributes.Static | MemberAttributes.Public;
            delegateClass.Members.Add(posdev);

            //Add a bnldev
            CodeMemberMethod bnldev = new CodeMemberMethod();
            bnldev.Name = "bnldev";
            bnldev.ReturnType = new CodeTypeReference(typeof(double));
            bnldev.Parameters.Add(new CodeParameterDeclarationExpression(typeof(double), "arg1"));
            bnldev.Parameters.Add(new CodeParameterDeclarationExpression(typeof(double), "arg2"));
            bnldev.Statements.Add(new CodeMethodReturnStatement(new CodeSnippetExpression("arg1")));
            bnldev.Attributes = MemberAttributes.Static | MemberAttributes.Public;
            delegateClass.Members.Add(bnldev);

            //Add a gasdev, don't need the same amount of arguments
            CodeMemberMethod noarg = new CodeMemberMethod();
            // noarg takes no parameters and returns 0, matching the argument-free gasdev and rand
            // forms.
            noarg.Name = "noarg";
            noarg.ReturnType = new CodeTypeReference(typeof(double));
            noarg.Statements.Add(new CodeMethodReturnStatement(new CodeSnippetExpression("0")));
            noarg.Attributes = MemberAttributes.Static | MemberAttributes.Public;
            delegateClass.Members.Add(noarg);

            //Add the class to the namespace
            space.Types.Add(delegateClass);

            //Generate the code from the namespace
            code.GenerateCodeFromNamespace(space, target, options);

            // Flushing and closing the writer before targetStream is read ensures all generated
            // text is in the builder.
            target.Flush();
            target.Close();

            //Create the provider and compiler params
            CompilerParameters compilerParams = new CompilerParameters();

            //Set up the compiler parameters
            compilerParams.CompilerOptions = "/target:library /optimize";
            // The assembly is built in memory as a library referencing only mscorlib and System,
            // which cover Math and the generated class.
            compilerParams.GenerateExecutable = false;
            compilerParams.GenerateInMemory = true;
            compilerParams.IncludeDebugInformation = false;
            compilerParams.ReferencedAssemblies.Add("mscorlib.dll");
            compilerParams.ReferencedAssemblies.Add("System.dll");

            //Try to compile the code
            CompilerResults compilerResults = codeProvider.CompileAssemblyFromSource(compilerParams, new String[] { targetStream.ToString() });
            if (compilerResults.Errors.HasErrors)
            {
                // Warnings are skipped; only errors are written to the console before returning
                // false.
                foreach (CompilerError err in compilerResults.Errors)
                {
                    if (!err.IsWarning)
                    {
                        Console.WriteLine("Compile Error:" + err.ErrorText);
                    }
                }
                return false;
            }
            return true;
        }
    }
}
