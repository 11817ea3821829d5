/*
 * Checks the MDM condition parser on two bounds joined by a lower-case and, on the existence
 * markers, and on forms it refuses with null. It then parses a class-and-accessor expression and
 * walks it over a tree of objects and attributes built by hand.
 */
using Welletec.Plm.AppServer.BoReference.Polynom;
using Welletec.Plm.AppServer.Polynom;
using Xunit;

namespace Welletec.Plm.Tests.AppServerConfig;

/// <summary> The MDM filter parser and the object expression parser with its walk over an object. </summary>
public sealed class PolynomParserTests
{
   [Fact]
   public void Condition_with_two_quoted_bounds()
   {
      // The quoted values come back without their quotes but keep their inner spaces. The second
      // bound is in LastCondition, a nullable, which is why it is read through .Value.
      var set = new ConditionParser().ParseCondition("> '2023-05-29 08:39:58.743' and <= '2023-06-29 00:00'");

      Assert.Equal(SearchOperator.Greater, set.FirstCondition.Operator);
      Assert.Equal("2023-05-29 08:39:58.743", set.FirstCondition.Value);
      Assert.Equal(SearchOperator.LessOrEqual, set.LastCondition.Value.Operator);
      Assert.Equal("2023-06-29 00:00", set.LastCondition.Value.Value);
   }

   [Fact]
   public void Condition_markers_and_rejected_forms()
   {
      var parser = new ConditionParser();

      Assert.Equal(SearchOperator.AnyValue, parser.ParseCondition("E").FirstCondition.Operator);
      Assert.Equal(SearchOperator.NullValue, parser.ParseCondition("!E").FirstCondition.Operator);
      Assert.Equal(SearchOperator.Match, parser.ParseCondition("like abc").FirstCondition.Operator);
      // Keywords are case-sensitive, so LIKE and AND are refused; so are a lone ! as an operator
      // and a bare value with no operator.
      Assert.Null(parser.ParseCondition("LIKE abc"));
      Assert.Null(parser.ParseCondition("= 1 AND < 2"));
      Assert.Null(parser.ParseCondition("= 1 and ! 2"));
      Assert.Null(parser.ParseCondition("5"));
   }

   [Fact]
   public void Expression_is_parsed_and_walked_over_an_object()
   {
      var expression = new ExpressionParser("Part.Props[Mass.Net].Value").Parse();
      Assert.Equal("Part", expression.ClassId);
      // The indexed step Props[Mass.Net] becomes one NameValueAccessor that holds the name and the
      // bracketed key.
      var indexed = Assert.IsType<NameValueAccessor>(expression.Operations[0]);
      Assert.Equal(("Props", "Mass.Net"), (indexed.Name, indexed.Value));

      var value = new PolynomAttribute { Name = "Value", Value = "12.5" };
      var props = new PolynomAttribute { Name = "Props", Value = "Mass.Net", Attributes = new() { List = [value] } };
      var part = new PolynomObject { ClassId = "Part", Attributes = new() { List = [props] } };
      var root = new PolynomObject { ClassId = "Doc", Objects = new() { List = [part] } };

      Assert.Equal("12.5", new ExpressionVisitor(false, expression).Visit(part));
      // With false the visitor matches only the object it is given, so the Doc root yields null;
      // with true it reaches the Part among the root's children.
      Assert.Null(new ExpressionVisitor(false, expression).Visit(root));
      Assert.Equal("12.5", new ExpressionVisitor(true, expression).Visit(root));
      Assert.Throws<FormatException>(() => new ExpressionParser("Part]x").Parse());
   }
}
