using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Globalization;

namespace Sytaria.Functions {
  /// <summary>
  /// Shunting-yard algorithm implementation to handle infix, prefix and postfix
  /// mathematical equations.
  /// Usage:
  /// Postfix pf = new Postfix();
  /// string rpn = pf.Convert(expr), expr = 1 + 5 * (3 ^ (2 - 3)) - 2;
  /// // Returns = 1 5 3 2 3 - ^ * + 2 -
  /// string solved = pf.Solve(rpn);
  /// 
  /// Be careful for all operands ballance separed by 1 space left & right. If space is not correct, the algorythm may fail
  /// Allow+, -, *, /, ^, %, &, x, |, ~, (, )
  /// </summary>
  public class Postfix {
    /// <summary>
    /// Operator precedence table; it is static and rebuilt by every constructor, so all instances
    /// share the last one built.
    /// </summary>
    private static Hashtable ht;

    /// <summary>
    /// A number is an optional minus, digits, and an optional comma decimal part, such as "-12,5".
    /// </summary>
    private static String goodNum = @"^-?\d+(,\d+)?$";
    /// <summary>
    /// Characters from '+' onward get padded with spaces by the formatters; '^' appears twice, so
    /// it is padded twice and the extra spaces are collapsed later.
    /// </summary>
    private static String goodChr = " 0123456789,+-/*%^()&|~^x";

    #region public methods

    /// <summary>
    /// Constructor
    /// </summary>
    public Postfix() {
      ht = new Hashtable();
      // Parentheses have the highest value, but they are handled by the switch cases and never
      // compared by HasPrecedence.
      ht.Add("(", 9); ht.Add(")", 9); ht.Add("^", 7);
      ht.Add("*", 5); ht.Add("/", 5); ht.Add("%", 5);
      ht.Add("+", 3); ht.Add("-", 3);

      //logical op
      ht.Add("&", 3); ht.Add("|", 3); ht.Add("~", 3); ht.Add("x", 3);
    }

    /// <summary>
    /// Converts INFIX to POSTFIX.
    /// Separator char must be used! For now, it's not supported to use negative numbers,
    /// So in order to do a 1 - -2 operation, do (1  - (-2)); Negative numbers must be typed in parenthesis also.
    /// </summary>
    /// <param name="infix">INFIX expression</param>
    /// <returns>OK if POSTFIX, Error Message if unknown character.</returns>
    public String Convert(String infix) {
      try {
        CheckAndFormat(ref infix);

        StringBuilder sb = new StringBuilder();
        Stack stack = new Stack();
        String[] tokens = infix.Split(' ');

        for (int i = 0; i < tokens.Length; i++) {
          tokens[i] = tokens[i].Trim();
          // A token containing an underscore is a set operand and goes to the output unchanged.
          if (IsNum(tokens[i]) || tokens[i].IndexOf("_") > -1) {  //if is a number or a source
            sb.Append(tokens[i] + " ");
            continue;
          }

          switch (tokens[i]) {
            case "(": stack.Push(tokens[i]); break;
            case ")":
              // Throws when the stack empties with no "(", and the outer catch returns that
              // message as the result.
              while (stack.Peek().ToString() != "(")  // Unstack while there is not a "(" 
                sb.Append(stack.Pop() + " ");
              stack.Pop();

              break;
            default:
              // An operator is pushed only if it binds strictly tighter than the top, so equal
              // precedence pops first and the operators group left to right.
              if (stack.Count == 0 || stack.Peek().ToString() == "(" || HasPrecedence(tokens[i], stack.Peek().ToString()))
                stack.Push(tokens[i]);
              else {
                sb.Append(stack.Pop() + " ");
                // Retries the same token after the pop until it can be pushed.
                i--;
              }
              break;
          }
        }

        while (stack.Count != 0)
          sb.Append(stack.Pop() + " ");

        return sb.ToString().Trim();
      }
      catch (PostfixException pe) {
        // Errors come back as the returned string, so callers cannot tell them from a postfix
        // result without checking.
        return pe.Message;
      }
      catch (Exception ex) {
        return ex.Message;
      }
    }

    /// <summary>
    /// Converts INFIX to POSTFIX (logic mode).
    /// Separator char must be used! For now, it's not supported to use negative numbers,
    /// So in order to do a 1 - -2 operation, do (1  - (-2)); Negative numbers must be typed in parenthesis also.
    /// </summary>
    /// <param name="infix">INFIX expression</param>
    /// <returns>OK if POSTFIX, Error Message if unknown character.</returns>
    public String ConvertLogic(String infix) {
      try {
        CheckAndFormatLogic(ref infix);

        StringBuilder sb = new StringBuilder();
        Stack stack = new Stack();
        String[] tokens = infix.Split(' ');

        for (int i = 0; i < tokens.Length; i++) {
          tokens[i] = tokens[i].Trim();
          if (IsNum(tokens[i]) || tokens[i].IndexOf("_") > -1) {  //if is a number or a source
            sb.Append(tokens[i] + " ");
            continue;
          }

          switch (tokens[i]) {
            case "(": stack.Push(tokens[i]); break;
            case ")":
              while (stack.Peek().ToString() != "(")	// Unstack while there is not a "(" 
                sb.Append(stack.Pop() + " ");
              stack.Pop();

              break;
            default:
              if (stack.Count == 0 || stack.Peek().ToString() == "(" || HasPrecedence(tokens[i], stack.Peek().ToString()))
                stack.Push(tokens[i]);
              else {
                sb.Append(stack.Pop() + " ");
                i--;
              }
              break;
          }
        }

        while (stack.Count != 0)
          sb.Append(stack.Pop() + " ");

        return sb.ToString().Trim();
      }
      catch (PostfixException pe) {
        return pe.Message;
      }
      catch (Exception ex) {
        return ex.Message;
      }
    }

    #endregion

    #region private methods

    /// <summary>
    /// Checks if the current string token is number.
    /// </summary>
    /// <param name="n">token</param>
    /// <returns></returns>
    private Boolean IsNum(String n) {
      return System.Text.RegularExpressions.Regex.IsMatch(n, goodNum);
    }

    /// <summary>
    /// Puts a space char on the left and right hand of the valid operands and key strokes.
    /// </summary>
    /// <param name="infix">full input expression</param>
    private void CheckAndFormat(ref String infix) {
      // A leading sign becomes a subtraction from zero: "-3 + 1" becomes "0-3 + 1".
      if (infix[0] == '-' || infix[0] == '+')
        infix = '0' + infix;
      for (int i = goodChr.IndexOf('+'); i < goodChr.Length; i++)	// Notice! there must be no negative numbers to work
        infix = infix.Replace(goodChr[i].ToString(), " " + goodChr[i] + " ");

      // Joins a minus that follows an operator back onto its number: "( - 2" becomes "( -2".
      for (int i = goodChr.IndexOf('+'); i < goodChr.Length; i++)	// Parse Numbers negatives to 0 - 
        infix = goodChr[i] == ')' ? infix : infix.Replace(goodChr[i] + "  - ", goodChr[i] + " -");

      // Padding produces runs of spaces; collapsing them keeps Split(' ') from giving empty
      // tokens.
      infix = System.Text.RegularExpressions.Regex.Replace(infix, @"\s{2,}", " ");
      infix = infix.Trim();
    }

    /// <summary>
    /// Puts a space char on the left and right hand of the valid operands and key strokes. Specific to Logic Solvec
    /// </summary>
    /// <param name="infix">full input expression</param>
    private void CheckAndFormatLogic(ref String infix) {
      for (int i = goodChr.IndexOf('+'); i < goodChr.Length; i++)	// Notice! there must be no negative numbers to work
        infix = infix.Replace(goodChr[i].ToString(), " " + goodChr[i] + " ");

      for (int i = goodChr.IndexOf('+'); i < goodChr.Length; i++)	// Parse Numbers negatives to 0 - 
        infix = infix.Replace("- ", "-");
      for (int i = goodChr.IndexOf('+'); i < goodChr.Length; i++)	// Parse Numbers negatives to 0 - 
        infix = infix.Replace("_ -", "_-");

      infix = System.Text.RegularExpressions.Regex.Replace(infix, @"\s{2,}", " ");
      infix = infix.Trim();
    }

    /// <summary>
    /// Checks if token A has a higher precedence than token B
    /// </summary>
    /// <param name="a">String with token A</param>
    /// <param name="b">String with token B</param>
    /// <returns></returns>
    private Boolean HasPrecedence(String a, String b) {
      // Throws when either token is not in the table, and Convert turns that into the returned
      // error message.
      return ((Int32) ht[a] > (Int32) ht[b]);
    }

    #endregion

    #region SOLVE INTEGER AND DOUBLE POSTFIX

    /// <summary>
    /// Solves a POSTFIX expression with double numbers
    /// </summary>
    /// <param name="p">POSTFIX expression</param>
    /// <returns>Solved Solution if OK; infamous message if Not OK</returns>
    public String Solve(String p) {
      try {
        Stack stack = new Stack();
        Double solution = 0;
        String[] tokens = p.Split(' ');

        // Every token that is not a number is taken as an operator and pops two values, n2 first,
        // so that n1 op n2 keeps the left-to-right order.
        for (int i = 0; i < tokens.Length; i++) {
          tokens[i] = tokens[i].Trim();
          if (IsNum(tokens[i])) {
            stack.Push(tokens[i]);
            continue;
          }

          // A comma decimal is turned into a dot and parsed with the invariant culture, so it reads
          // the same under any current culture.
          Double n2 = Double.Parse(stack.Pop().ToString().Replace(',', '.'), CultureInfo.InvariantCulture),
                 n1 = Double.Parse(stack.Pop().ToString().Replace(',', '.'), CultureInfo.InvariantCulture);
          // Unknown operators fall through and push the previous solution again.
          switch (tokens[i]) {
            case "+": solution = n1 + n2; break;
            case "-": solution = n1 - n2; break;
            case "*": solution = n1 * n2; break;
            case "/": solution = n1 / n2; break;
            case "^": solution = Math.Pow(n1, n2); break;
            case "%": solution = n1 % n2; break;
          }

          stack.Push(solution);
        }

        return stack.Pop().ToString();
      }
      catch {
        // Any error, such as a stack underflow or a parse failure, is reported as this fixed text.
        return "Impossible to solve this expression";
      }
    }

    /// <summary>
    /// Solves a POSTFIX expression with integer numbers
    /// </summary>
    /// <param name="p">POSTFIX expression</param>
    /// <returns>Solved Solution if OK; infamous message if Not OK</returns>
    public String SolveInt(String p) {
      try {
        Stack stack = new Stack();
        Int32 solution = 0;
        String[] tokens = p.Split(' ');

        for (int i = 0; i < tokens.Length; i++) {
          tokens[i] = tokens[i].Trim();
          if (IsNum(tokens[i])) {
            stack.Push(tokens[i]);
            continue;
          }

          Int32 n2 = Int32.Parse(stack.Pop().ToString()),
                 n1 = Int32.Parse(stack.Pop().ToString());
          switch (tokens[i]) {
            case "+": solution = n1 + n2; break;
            case "-": solution = n1 - n2; break;
            case "*": solution = n1 * n2; break;
            // Integer division by zero throws and ends up as the failure message.
            case "/": solution = n1 / n2; break;
            // Pow runs in double and the result is cast back to Int32; 2 ^ -1 gives 0.
            case "^": solution = (Int32) Math.Pow(n1, n2); break;
            case "%": solution = n1 % n2; break;
          }

          stack.Push(solution);
        }

        return stack.Pop().ToString();
      }
      catch {
        return "Impossible to solve this expression";
      }
    }

    /// <summary>
    /// Solves a POSTFIX logic expression
    /// </summary>
    /// <param name="p">POSTFIX logic expression</param>
    /// <returns>Solved Solution if OK; infamous message if Not OK</returns>
    public String[] SolveLogic(String p) {
      // Operands are sets of strings: a number becomes a single-item set, and "a_b_c" becomes the
      // set {a, b, c}.
      try {
        Stack stack = new Stack();
        String[] tokens = p.Split(' ');

        HashedSet hsOut = new HashedSet();
        for (int i = 0; i < tokens.Length; i++) {
          tokens[i] = tokens[i].Trim();
          if (IsNum(tokens[i])) {
            stack.Push(tokens[i].Split(' '));
            continue;
          }
          else if (tokens[i].IndexOf("_") > -1) {
            stack.Push(tokens[i].ToString().Split('_'));
            continue;
          }

          HashedSet hsN2 = new HashedSet((string[]) stack.Pop()),
                 hsN1 = new HashedSet((string[]) stack.Pop());
          switch (tokens[i]) {
            case "&":
              // A set holding "-100" takes part specially: for & it is returned as the result,
              // while for the other operators the other set is returned.
              if (hsN1.Contains("-100"))
                hsOut = hsN1;
              else if (hsN2.Contains("-100"))
                hsOut = hsN2;
              else
                hsOut = (HashedSet) (hsN1 & hsN2);
              break;
            case "|":
              if (hsN1.Contains("-100"))
                hsOut = hsN2;
              else if (hsN2.Contains("-100"))
                hsOut = hsN1;
              else
                hsOut = (HashedSet) (hsN1 | hsN2);
              break;
            case "~":
              if (hsN1.Contains("-100"))
                hsOut = hsN2;
              else if (hsN2.Contains("-100"))
                hsOut = hsN1;
              else
                hsOut = (HashedSet) (hsN1 - hsN2);
              break;
            case "x":
              if (hsN1.Contains("-100"))
                hsOut = hsN2;
              else if (hsN2.Contains("-100"))
                hsOut = hsN1;
              else
                hsOut = (HashedSet) (hsN1 ^ hsN2);
              break;
          }
          // Results are pushed back as arrays so they pop the same way as the operands.
          String[] solution = new String[hsOut.Count];
          hsOut.CopyTo(solution, 0);
          stack.Push(solution);
        }

        return (string[]) stack.Pop();
      }
      catch {
        // Any failure gives null instead of a message.
        return null;
      }
    }

    #endregion
  }

  #region Postfix exception

  /// <summary>
  /// Postfix exception when postfix alorithm fails.
  /// </summary>
  public class PostfixException : Exception {
    public PostfixException(String message) : base(message) { }
  }

  #endregion
}
