using System;

namespace _3S.ElreVia.Utilities
{
  /// <summary>
  /// Представляет дробь в виде рациональных чисел
  /// </summary>
	/// <remarks>
  /// Поля, значения которых важны при сравнении объектов, объявлены в виде приватных независимо от того, объявляются ли они приватными или публичными в BCL.<BR/>
  /// Объекты является неизменяемыми (например, методу Numerator или Denumerator нельзя присвоить явное значение).
  /// </remarks>
  public class Rational : IComparable<Rational>, IComparable, IEquatable<Rational>
  {
    /// <summary>
    /// Создает объект <see cref="Rational"/> из целого числа, знаменатель дроби принимается равным 1.
    /// </summary>
    /// <param name="i">Численное значение</param>
    public Rational(Int i) : this(i, new Int(1), true) { }
    /// <summary>
    /// Создает объект <see cref="Rational"/> из двух чисел <see cref="Int"/>.
    /// </summary>
    /// <param name="num">Числитель дроби</param>
    /// <param name="den">Знаменатель дроби</param>
    public Rational(Int num, Int den)
    {
      if (num == null || den == null || den == 0)
        throw new ArgumentException("Rational");
      else if (num == 0)
      {
        m_num = num;
        m_den = new Int(1);
      }
      else
      {
        Int gcd = APrec.GCD2(num, den);
        if (gcd != 1)
        {
          m_num = Int.Sign(den) * num / gcd;
          m_den = APrec.Abs(den) / gcd;
        }
        else
        {
          m_num = Int.Sign(den) * num;
          m_den = APrec.Abs(den);
        }
      }
    }
    /// <summary>
    /// Создает объект <see cref="Rational"/> из одного числа <see cref="Int64"/>.
    /// </summary>
    /// <param name="l">Числитель дроби, знаменатель дроби принимается равным 1.</param>
    public Rational(Int64 l) : this(l, 1, true) { }
    /// <summary>
    /// Создает объект <see cref="Rational"/> из одного числа <see cref="UInt64"/>.
    /// </summary>
    /// <param name="ul">Числитель дроби, знаменатель дроби принимается равным 1.</param>
    public Rational(UInt64 ul) : this(ul, 1, true) { }

    /// <summary>
    /// Создает объект <see cref="Rational"/> из одного числа с плавающей точкой в двоичном представлении.
    /// </summary>
    /// <param name="d">Вещественное значение двоичной системы счисления</param>
    public Rational(Double d) : this(APrec.FromDouble(d)) { }

    /// <summary>
    /// Создает копию объекта <see cref="Rational"/>.
    /// </summary>
    /// <param name="r">Исходный объект</param>
    /// <remarks>
    /// Тип неизменяем, поэтому непонятно, зачем он нужен. Использует только для того,
    /// чтобы было.
    /// </remarks>
    private Rational(Rational r) : this(r.Numerator, r.Denumerator, true) { }
    
    /// <summary>
    /// Создает объект <see cref="Rational"/> из двух чисел <see cref="Int64"/>.
    /// </summary>
    /// <param name="lNum">Числитель дроби</param>
    /// <param name="lDen">Знаменатель дроби</param>
    public Rational(Int64 lNum, Int64 lDen) : this(new Int(lNum), new Int(lDen)) { }
    
    /// <summary>
    /// Создает объект <see cref="Rational"/> из двух <see cref="UInt64"/>.
    /// </summary>
    /// <param name="ulNum">Числитель дроби</param>
    /// <param name="ulDen">Знаменатель дроби</param>
    public Rational(UInt64 ulNum, UInt64 ulDen) : this(new Int(ulNum), new Int(ulDen)) { }

    /// <summary>
    /// Создает объект <see cref="Rational"/> из двух чисел <see cref="Int"/>.
    /// </summary>
    /// <param name="num">Числитель дроби</param>
    /// <param name="den">Знаменатель дроби</param>
    /// <param name="b">Применяется исключительно для того, чтобы отличать конструктор с существенным параметром.</param>
    private Rational(Int num, Int den, bool b)
    {
      m_num = num;
      m_den = den;
    }
    /// <summary>
    /// Создает объект <see cref="Rational"/> из двух чисел <see cref="Int64"/>.
    /// </summary>
    /// <param name="lNum">Числитель дроби</param>
    /// <param name="lDen">Знаменатель дроби</param>
    /// <param name="b">Применяется исключительно для того, чтобы отличать конструктор с существенным параметром.</param>
    public Rational(Int64 lNum, Int64 lDen, bool b) : this(new Int(lNum), new Int(lDen), b) { }
    
    /// <summary>
    /// Создает объект <see cref="Rational"/> из двух <see cref="UInt64"/>.
    /// </summary>
    /// <param name="ulNum">Числитель дроби</param>
    /// <param name="ulDen">Знаменатель дроби</param>
    /// <param name="b">Применяется исключительно для того, чтобы отличать конструктор с существенным параметром.</param>
    public Rational(UInt64 ulNum, UInt64 ulDen, bool b) : this(new Int(ulNum), new Int(ulDen), b) { }

    /// <summary>
    /// Числитель дроби
    /// </summary>
    public Int Numerator { get { return m_num; } }
    /// <summary>
    /// Знаменатель дроби
    /// </summary>
    public Int Denumerator { get { return m_den; } }

    /// <summary>
    /// Сравнивает текущий объект с другим объектом того же типа.
    /// </summary>
    /// <param name="obj">Объект, который необходимо сравнить с текущим объектом.</param>
    /// <returns>true, если текущий объект равен объекту, который указан в параметре, false - если объекты не равны.</returns>
    public override bool Equals(Object obj)
    {
      if (obj is Rational)
        return this.Equals((Rational)obj);
      return false;
    }
    /// <summary>
    /// Возвращает хеш-код для текущего объекта.
    /// </summary>
    /// <returns>Хеш-код для текущего объекта <see cref="Rational"/>.</returns>
    public override int GetHashCode()
    {
      return m_num.GetHashCode() ^ m_den.GetHashCode();
    }
    /// <summary>
    /// Возвращает строковое представление текущего объекта.
    /// </summary>
    public override string ToString()
    {
      if (Denumerator == 1)
        return Numerator.ToString();
      else
        return string.Format("{0}/{1}", Numerator, Denumerator);
    }

    /// <summary>
    /// Определяет неявное приведение <see cref="Int64"/> к <see cref="Rational"/>.
    /// </summary>
    public static implicit operator Rational(Int64 l) { return new Rational(l); }
    /// <summary>
    /// Определяет неявное приведение <see cref="Int"/> к <see cref="Rational"/>.
    /// </summary>
    public static implicit operator Rational(Int i) { return new Rational(i); }
    /// <summary>
    /// Определяет явное приведение <see cref="UInt64"/> к <see cref="Rational"/>.
    /// </summary>
    public static explicit operator Rational(UInt64 ul) { return new Rational(ul); }
    
    /// <summary>
    /// Определяет явное приведение <see cref="Double"/> к <see cref="Rational"/>.
    /// </summary>
    /// <param name="d">Вещественное значение двоичной системы счисления</param>
    public static explicit operator Rational(Double d) { return new Rational(d); }
    /// <summary>
    /// Возвращает преобразованное в число <see cref="Double"/> дробное число <see cref="Rational"/>.
    /// </summary>
    public static explicit operator Double(Rational r) { return APrec.ToDouble(r); }

    /// <summary>
    /// Возвращает противоположное по знаку дробное число.
    /// </summary>
    public static Rational operator -(Rational r)
    {
      return new Rational(-r.Numerator, r.Denumerator, true);
    }

    /// <summary>
    /// Возвращает результат сложения двух дробных чисел <see cref="Rational"/>.
    /// </summary>
    public static Rational operator +(Rational lhs, Rational rhs)
    {
      Int gcd = APrec.GCD2(lhs.Denumerator, rhs.Denumerator);
      if (gcd == 1)
        return new Rational(lhs.Numerator * rhs.Denumerator + rhs.Numerator * lhs.Denumerator, lhs.Denumerator * rhs.Denumerator, true);
      else
      {
        Int t = lhs.Numerator * (rhs.Denumerator / gcd) + rhs.Numerator * (lhs.Denumerator / gcd);
        Int tmp = APrec.GCD2(t, gcd);
        Int den = (lhs.Denumerator / gcd) * (rhs.Denumerator / tmp);
        return new Rational(t / tmp, den, true);
      }
    }
    public static Rational operator -(Rational lhs, Rational rhs)
    {
      return lhs + (-rhs);
    }
    public static Rational operator -(Int64 l, Rational r)
    {
      return new Rational(l) - r;
    }

    public static Rational operator *(Rational lhs, Rational rhs)
    {
      Int gcdNumL = APrec.GCD2(lhs.Numerator, rhs.Denumerator);
      Int gcdNumR = APrec.GCD2(rhs.Numerator, lhs.Denumerator);

      Int n = (lhs.Numerator / gcdNumL) * (rhs.Numerator / gcdNumR);
      Int d = (lhs.Denumerator / gcdNumR) * (rhs.Denumerator / gcdNumL);
      return new Rational(n, d, true);
    }
    public static Rational operator *(Rational q, Int i)
    {
      Int t = APrec.GCD2(i, q.Denumerator);
      Int num = q.Numerator * (i / t);
      Int den = q.Denumerator / t;
      return new Rational(num, den, true);
    }
    public static Rational operator *(Int i, Rational q) 
    {
      return q * i;
    }
    public static Rational operator *(Rational q, Int64 l)
    {
      return q * new Int(l);
    }
    public static Rational operator *(Int64 l, Rational q)
    {
      return q * l;
    }

    /// <summary>
    /// Вовзращает результат возведения в квадрат дробного числа.
    /// </summary>
    public static Rational Square(Rational r)
    {
      return new Rational(r.Numerator * r.Numerator, r.Denumerator * r.Denumerator, true);
    }
    public static Rational operator /(Rational lhs, Rational rhs)
    {
      if (rhs == 0)
        throw new DivideByZeroException("Rational");
      else
        return lhs * Inverse(rhs);
    }
    public static Rational operator /(Rational lhs, Int i)
    {
      if (i == 0)
        throw new DivideByZeroException("Rational");
      else
        return lhs * new Rational(new Int(1), i);
    }
    public static Rational operator /(Rational lhs, Int32 i)
    {
      if (i == 0)
        throw new DivideByZeroException("Rational");
      else
        return lhs * new Rational(new Int(1), new Int(i));
    }
    /// <summary>
    /// Возвращает обратное дробное число
    /// </summary>
    public static Rational Inverse(Rational r)
    {
      if (r == 0)
        throw new DivideByZeroException("Inverse");
      else
        return new Rational(Int.Sign(r.Numerator) * r.Denumerator, APrec.Abs(r.Numerator));
    }

    public static bool operator ==(Rational lhs, Rational rhs)
    {
      if ((object)lhs == (object)rhs)
        return true;
      if ((object)lhs == null || (object)rhs == null)
        return false;
      return lhs.Equals(rhs);
    }
    public static bool operator !=(Rational r1, Rational r2)
    {
      return !(r1 == r2);
    }

    public static bool operator <(Rational r1, Rational r2)
      { return r1.CompareTo(r2) < 0; }
    public static bool operator <=(Rational r1, Rational r2)
      { return r1.CompareTo(r2) <= 0; }
    public static bool operator >(Rational r1, Rational r2)
      { return r1.CompareTo(r2) > 0; }
    public static bool operator >=(Rational r1, Rational r2)
      { return r1.CompareTo(r2) >= 0; }

    public static bool operator ==(Rational r, Int i)
    {
      return r.Denumerator == 1 && r.Numerator == i;
    }
    public static bool operator !=(Rational r, Int i)
    {
      return !(r == i);
    }

    public static bool operator >(Rational r, Int i) 
      { return r.Numerator > r.Denumerator * i; }
    public static bool operator >=(Rational r, Int i)
      { return r.Numerator >= r.Denumerator * i; }
    public static bool operator <(Rational r, Int i)
      { return r.Numerator < r.Denumerator * i; }
    public static bool operator <=(Rational r, Int i)
      { return r.Numerator <= r.Denumerator * i; }

    public static bool operator >(Int i, Rational r)
      { return r < i; }
    public static bool operator >=(Int i, Rational r)
      { return r <= i; }
    public static bool operator <(Int i, Rational r)
      { return r > i; }
    public static bool operator <=(Int i, Rational r)
      { return r >= i; }

    public static bool operator ==(Rational r, Int32 i)
    {
      return r.Denumerator == 1 && r.Numerator == i;
    }
    public static bool operator !=(Rational r, Int32 i)
    {
      return !(r == i);
    }

    public static bool operator >(Rational r, Int32 i)
      { return r.Numerator > (r.Denumerator * i); }
    public static bool operator >=(Rational r, Int32 i)
      { return r.Numerator >= (r.Denumerator * i); }
    public static bool operator <(Rational r, Int32 i)
      { return r.Numerator < (r.Denumerator * i); }
    public static bool operator <=(Rational r, Int32 i)
      { return r.Numerator <= (r.Denumerator * i); }

    public static bool operator >(Int32 i, Rational r)
      { return r < i; }
    public static bool operator >=(Int32 i, Rational r)
      { return r <= i; }
    public static bool operator <(Int32 i, Rational r)
      { return r > i; }
    public static bool operator <=(Int32 i, Rational r)
      { return r >= i; }

    /// <summary>
    /// Сравнивает текущий экземпляр с другим объектом типа <see cref="Rational"/> и возвращает целое число, которое указывает, находится ли текущий экземпляр в порядке сортировки перед другим объектом, после другого объекта или на одной позиции в порядке сортировки. 
    /// </summary>
    public int CompareTo(Rational other)
    {
      if (this.Equals(other))
        return 0;
      else
        return (this.Numerator * other.Denumerator).CompareTo(other.Numerator * this.Denumerator);  
    }
    public int CompareTo(Object obj)
    {
      Rational other = obj as Rational;
      if (other == (Rational)null)
        throw new ArgumentException();
      return this.CompareTo(other);
    }
    /// <summary>
    /// Указывает, равен ли текущий объект типа <see cref="Rational"/> другому объекту того же типа.
    /// </summary>
    /// <param name="other">Объект <see cref="Rational"/>, сравниваемый с данным объектом.</param>
    /// <returns>
    /// Значение true, если текущий объект равен параметру other; в противном случае — значение false.
    /// </returns>
    public bool Equals(Rational other)
    {
      return Numerator == other.Numerator && Denumerator == other.Denumerator;
    }

    /// <summary>
    /// Возводит дробное число <see cref="Rational"/> в рациональную степень (экстакт). Работает в зависимости от знака числителя как отрицательной, так и положительной степени.
    /// </summary>
    public static Rational Pow(Rational q, Int32 iN)
    {
      bool isOppositePow = false; // if iN is MinValue !!
      if (iN == 0)
        return new Rational(1);
      else if (iN == Int32.MinValue)
      {
        q = Rational.Inverse(q);
        iN = Int32.MaxValue;
        isOppositePow = true;
      }
      else if (iN < 0)
      {
        q = Rational.Inverse(q);
        iN = -iN;
      }

      Rational r = new Rational(APrec.Pow(q.Numerator, iN), APrec.Pow(q.Denumerator, iN), true);

      if (!isOppositePow)
        return r;
      else  // i = int.MinValue
        return r * q;
    }
    /// <summary>
    /// Возводит дробное число <see cref="Rational"/> в неотрицательную рациональную степень (экстакт). Работает в зависимости от знака числителя как отрицательной, так и положительной степени.
    /// </summary>
    public static Rational Pow(Rational q, Int k)
    {
      if (k == 0)
        return new Rational(1);
      else if (k < 0)
      {
        q = Rational.Inverse(q);
        k = -k;
      }

      return new Rational(APrec.Pow(q.Numerator, k), APrec.Pow(q.Denumerator, k), true);
    }

    private Int m_num;
    private Int m_den;
  }



  /// <summary>
  /// Целое число
  /// </summary>
  /// <remarks>
  /// Поля, значения которых важны при сравнении объектов, объявлены в виде приватных независимо от того, объявляются ли они приватными или публичными в BCL.<BR/>
  /// Объекты является неизменяемыми.
  /// </remarks>
  public class Int : IComparable<Int>, IComparable, IEquatable<Int>
  {
    /// <summary>
    /// Создает новый объект, представляющий число, на основе числа <see cref="Int64"/>.
    /// </summary>
    /// <param name="l">Числовое значение</param>
    public Int(Int64 l) : this(Sign(l), new Nat(Abs(l))) { }
    /// <summary>
    /// Создает новый объект, представляющий число, на основе числа <see cref="UInt64"/>.
    /// </summary>
    /// <param name="ul">Числовое значение</param>
    public Int(UInt64 ul) : this(1, new Nat(ul)) { }
    /// <summary>
    /// Создает новый объект, представляющий число, на основе тяжелого натурального числа <see cref="Nat"/>.
    /// </summary>
    /// <param name="n">Числовое значение</param>
    public Int(Nat n) : this(1, n) { }

    /// <summary>
    /// Возвращает модуль целого числа.
    /// </summary>
    public static Nat Abs(Int n) { return n.m_n; }
    
    /// <summary>
    /// Возвращает знак целого числа.
    /// </summary>
    public static Int32 Sign(Int i) { return i.m_iSign; }
    
    /// <summary>
    /// Проверяет является ли целое число четным.
    /// </summary>
    public static bool IsEven(Int i) { return Nat.IsEven(Abs(i)); }
    /// <summary>
    /// Проверяет является ли целое число нечетным.
    /// </summary>
    public static bool IsOdd(Int i) { return Nat.IsOdd(Abs(i)); }

    
    private static Int32 Sign(Int64 l) { return l < 0 ? -1 : 1; }
    private static UInt32 Abs(Int32 i) { return (i == Int32.MinValue) ? 2147483648 : (UInt32)Math.Abs(i); }
    private static UInt64 Abs(Int64 l) { return (l == Int64.MinValue) ? 9223372036854775808 : (UInt64)Math.Abs(l); }
    private Int(Int32 iSign, Nat n)
    {
      if (iSign == 0)
        throw new ArgumentException("Int");
      m_iSign = (n == 0 || iSign > 0) ? 1 : -1;
      m_n = n;
    }
    
    /// <summary>
    /// Возвращает целое число из строки с десятичной базой исчисления.
    /// </summary>
    /// <returns>Результат либо выражения n, либо выражения -n</returns>
    public static Int ParseLiteral(string stBase10)
    {
      if (string.IsNullOrEmpty(stBase10))
        throw new ArgumentNullException("stBase10");

      Int32 iSign = 1;
      Int32 index = 0;
      if (stBase10[0] == '-')
      {
        index = 1;
        iSign = -1;
      }
      else if (stBase10[0] == '+')
        index = 1;

      Nat n = Nat.ParseLiteral(stBase10.Substring(index));
      return new Int(iSign, n); 
    }

    /// <summary>
    /// Возвращает строковое представление числа
    /// </summary>
    public override string ToString()
    {
      string signStr = "";
      if (Sign(this) == -1)
        signStr = "-";

      return signStr + m_n.ToString();
    }
    /// <summary>
    /// Сравнивает текущий объект с другим объектом того же типа.
    /// </summary>
    /// <param name="obj">Объект, который необходимо сравнить с текущим объектом.</param>
    /// <returns>true, если текущий объект равен объекту, который указан в параметре, false - если объекты не равны.</returns>
    public override bool Equals(Object obj)
    {
      if (obj is Int)
        return this.CompareTo((Int)obj) == 0;
      return false;
    }
    public override int GetHashCode()
    {
      return m_iSign.GetHashCode() ^ m_n.GetHashCode();
    }

    public static Int operator -(Int n)
    {
      if (n == 0)
        return n;
      else
        return new Int(-Sign(n), Abs(n));
    }
    
    /// <summary>
    /// Возвращает результат суммирования двух целых чисел.
    /// </summary>
    public static Int operator +(Int lhs, Int rhs)
    {
      Nat l = Abs(lhs), r = Abs(rhs);
      if (Sign(lhs) == Sign(rhs))
        return new Int(Sign(lhs), l + r);
      else
      {
        Nat nat;
        Int32 iSign;
        if (l >= r)
        {
          nat = l - r;
          iSign = Sign(lhs);
        }
        else
        {
          nat = r - l;
          iSign = Sign(rhs);
        }

        return new Int(iSign, nat);
      }
    }
    /// <summary>
    /// Возвращает результат суммирования целого числа и 32-разрядного целого со знаком.
    /// </summary>
    public static Int operator +(Int n, Int32 i) { return n + new Int(i); }
    /// <summary>
    /// Возвращает результат суммирования 32-разрядного целого со знаком и целого числа.
    /// </summary>
    public static Int operator +(Int32 i, Int n) { return n + i; }
    /// <summary>
    /// Возвращает результат суммирования 32-разрядного целого со знаком и целого числа, модифицируя этот 32-разрядного целого со знаком на единицу.
    /// </summary>
    public static Int operator ++(Int i) { return i + 1; }
    /// <summary>
    /// Возвращает результат суммирования 32-разрядного целого со знаком и целого числа, модифицируя этот 32-разрядного целого со знаком на единицу.
    /// </summary>
    public static Int operator --(Int i) { return i - 1; }

    /// <summary>
    /// Возвращает результат вычитания двух целых чисел.
    /// </summary>
    public static Int operator -(Int minuend, Int subtrahend) { return minuend + (-subtrahend); }
    /// <summary>
    /// Возвращает результат вычитания целого числа и 32-разрядного целого со знаком.
    /// </summary>
    public static Int operator -(Int minuend, Int32 iSubtrahend) { return minuend + (-iSubtrahend); }

    /// <summary>
    /// Возвращает результат умножения двух целых чисел.
    /// </summary>
    public static Int operator *(Int lhs, Int rhs)
    {
      Nat n = Abs(lhs) * Abs(rhs);
      return new Int(Sign(lhs) * Sign(rhs), n);
    }
    /// <summary>
    /// Возвращает результат умножения целого числа и 32-разрядного целого со знаком.
    /// </summary>
    public static Int operator *(Int n, Int32 i) { return new Int(Sign(n) * Sign(i), Abs(n) * Abs(i)); }
    /// <summary>
    /// Возвращает результат умножения 32-разрядного целого со знаком и целого числа.
    /// </summary>
    public static Int operator *(Int32 i, Int n) { return n * i; }
    /// <summary>
    /// Выполняет деление с учетом знака.
    /// </summary>
    /// <param name="a">Делимое</param>
    /// <param name="b">Делитель</param>
    /// <param name="q">Целый результат от деления целого числа <paramref name="a"/> на целое число <paramref name="b"/></param>
    /// <param name="r">Остаток от деления целого числа <paramref name="a"/> на целое число <paramref name="b"/>. Если <paramref name="r"/> не равно нулю, то знак равен знаку <paramref name="b"/></param>
    public static void DivRem(Int a, Int b, out Int q, out Int r)
    {
      Nat _q, _r;
      Nat.DivRem(a.m_n, b.m_n, out _q, out _r);

      if (Sign(a) == Sign(b))
      {
        q = new Int(1, _q);
        r = new Int(Sign(a), _r);
      }
      else
      {
        if (_r == 0)
        {
          q = new Int(-1, _q);
          r = new Int(0);
        }
        else
        {
            q = new Int(-1, _q) - 1;
          r = b + new Int(-Sign(b), _r);
        }
      }
    }
    /// <summary>
    /// Выполняет деление с учетом знака.
    /// </summary>
    /// <param name="a">Целое число, представляющее делимое</param>
    /// <param name="iB">Целое число, представляющее делитель</param>
    /// <param name="q">Целый результат от деления целого числа <paramref name="a"/> на целое число <paramref name="iB"/></param>
    /// <param name="iR">Остаток от деления целого числа <paramref name="a"/> на целое число <paramref name="iB"/>. Если <paramref name="iR"/> не равно нулю, то знак равен знаку <paramref name="iB"/></param>
    public static void DivRem(Int a, Int32 iB, out Int q, out Int32 iR)
    {
      Nat _q; UInt32 iR_;
      Nat.DivRem(Abs(a), Abs(iB), out _q, out iR_);

      if (Sign(a) == Sign(iB))
      {
        q = new Int(1, _q);
        iR = Sign(a) * (Int32)iR_;
      }
      else
      {
        if (iR_ == 0)
        {
          q = new Int(-1, _q);
          iR = 0;
        }
        else
        {
          q = new Int(-1, _q) - 1;
          iR = iB + (Sign(-iB) * (Int32)iR_);
        }
      }
    }
    /// <summary>
    /// Возвращает результат деления двух целых чисел.
    /// </summary>
    public static Int operator /(Int dividend, Int32 iDivisor)
    {
      Int div;
      Int32 rem;
      DivRem(dividend, iDivisor, out div, out rem); ;
      return div;
    }

    /// <summary>
    /// Возвращает результат деления двух целых чисел.
    /// </summary>
    public static Int operator /(Int dividend, Int divisor)
    {
      Int div;
      Int rem;
      Int.DivRem(dividend, divisor, out div, out rem);
      return div;
    }

    /// <summary>
    /// Возвращает результат битового сдвига числа определенное кол-во раз на 1 влево.
    /// </summary>
    public static Int operator <<(Int i, Int32 k)
    {
      return new Int(Sign(i), Abs(i) << k);
    }
    /// <summary>
    /// Возвращает результат битового сдвига числа определенное кол-во раз на 1 вправо.
    /// </summary>
    public static Int operator >>(Int i, Int32 k)
    {
      return new Int(Sign(i), Abs(i) >> k);
    }

    /// <summary>
    /// Определяет, является ли первый элемент однозначным целым числом, меньшим, чем второй однозначное целое число.
    /// </summary>
    /// <param name="lhs">Первый однозначное целое число, сравниваемый операндом.</param>
    /// <param name="rhs">Второй однозначное целое число, сравниваемый операндом.</param>
    /// <returns>true, если значение параметра <paramref name="lhs"/> меньше значения параметра <paramref name="rhs"/>; в противном случае — false.</returns>
    public static bool operator <(Int lhs, Int rhs) { return lhs.CompareTo(rhs) < 0; }
    /// <summary>
    /// Определяет, является ли целое число однозначным целым числом, меньшим, чем 32-разрядное целое число со знаком.
    /// </summary>
    /// <param name="n">Однозначное целое число, сравниваемый операндом.</param>
    /// <param name="i">Однозначное целое число, сравниваемый операндом.</param>
    /// <returns>true, если значение параметра <paramref name="n"/> меньше значения параметра <paramref name="i"/>; в противном случае — false.</returns>
    public static bool operator <(Int n, Int32 i)
    {
      return Sign(n) < Sign(i) || (Sign(n) == Sign(i) && ((Sign(n) == 1 && Abs(n) < Abs(i)) || (Sign(n) == -1 && Abs(n) > Abs(i))));
    }
    /// <summary>
    /// Определяет, является ли целое число однозначным целым числом, меньшим или равным 32-разрядному целому числу со знаком.
    /// </summary>
    /// <param name="n">Однозначное целое число, сравниваемый операндом.</param>
    /// <param name="i">Однозначное целое число, сравниваемый операндом.</param>
    /// <returns>true, если значение параметра <paramref name="n"/> меньше или равно значения параметра <paramref name="i"/>; в противном случае — false.</returns>
    public static bool operator <=(Int n, Int32 i)
    {
      return n < i || n == i;
    }
    /// <summary>
    /// Определяет, является ли целое число однозначным целым числом, большим или равным 32-разрядному целому числу со знаком.
    /// </summary>
    /// <param name="n">Однозначное целое число, сравниваемый операндом.</param>
    /// <param name="i">Однозначное целое число, сравниваемый операндом.</param>
    /// <returns>true, если значение параметра <paramref name="n"/> больше или равно значения параметра <paramref name="i"/>; в противном случае — false.</returns>
    public static bool operator >=(Int n, Int32 i)
    {
      return n > i || n == i;
    }
    /// <summary>
    /// Определяет, является ли целое число однозначным целым числом, большим, чем 32-разрядное целое число со знаком.
    /// </summary>
    /// <param name="n">Однозначное целое число, сравниваемый операндом.</param>
    /// <param name="i">Однозначное целое число, сравниваемый операндом.</param>
    /// <returns>true, если значение параметра <paramref name="n"/> больше значения параметра <paramref name="i"/>; в противном случае — false.</returns>
    public static bool operator >(Int n, Int32 i)
    {
      return !(n < i || n == i);
    }
    /// <summary>
    /// Определяет, является ли 32-разрядное целое число со знаком однозначным целым числом, меньшим, чем целое число.
    /// </summary>
    /// <param name="i">Однозначное целое число, сравниваемый операндом.</param>
    /// <param name="n">Однозначное целое число, сравниваемый операндом.</param>
    /// <returns>true, если значение параметра <paramref name="i"/> меньше значения параметра <paramref name="n"/>; в противном случае — false.</returns>
    public static bool operator <(Int32 i, Int n)
    {
      return n > i;
    }
    /// <summary>
    /// Определяет, является ли 32-разрядное целое число со знаком однозначным целым числом, меньшим или равным целому числу.
    /// </summary>
    /// <param name="i">Однозначное целое число, сравниваемый операндом.</param>
    /// <param name="n">Однозначное целое число, сравниваемый операндом.</param>
    /// <returns>true, если значение параметра <paramref name="i"/> меньше или равно значения параметра <paramref name="n"/>; в противном случае — false.</returns>
    public static bool operator <=(Int32 i, Int n)
    {
      return n >= i;
    }
    /// <summary>
    /// Определяет, является ли 32-разрядное целое число со знаком однозначным целым числом, большим, чем целое число.
    /// </summary>
    /// <param name="i">Однозначное целое число, сравниваемый операндом.</param>
    /// <param name="n">Однозначное целое число, сравниваемый операндом.</param>
    /// <returns>true, если значение параметра <paramref name="i"/> больше значения параметра <paramref name="n"/>; в противном случае — false.</returns>
    public static bool operator >(Int32 i, Int n)
    {
      return n < i;
    }
    /// <summary>
    /// Определяет, является ли 32-разрядное целое число со знаком однозначным целым числом, большим или равным целому числу.
    /// </summary>
    /// <param name="i">Однозначное целое число, сравниваемый операндом.</param>
    /// <param name="n">Однозначное целое число, сравниваемый операндом.</param>
    /// <returns>true, если значение параметра <paramref name="i"/> больше или равно значения параметра <paramref name="n"/>; в противном случае — false.</returns>
    public static bool operator >=(Int32 i, Int n)
    {
      return n <= i;
    }

    /// <summary>
    /// Определяет, является ли первый элемент однозначным целым числом, меньшим или равным второй однозначное целое число со значением.
    /// </summary>
    /// <param name="lhs">Первый однозначное целое число, сравниваемый операндом.</param>
    /// <param name="rhs">Второй однозначное целое число, сравниваемый операндом.</param>
    /// <returns>true, если значение параметра <paramref name="lhs"/> меньше или равно значения параметра <paramref name="rhs"/> ; в противном случае — false.</returns>
    public static bool operator <=(Int lhs, Int rhs)
    {
      return lhs.CompareTo(rhs) <= 0;
    }
    /// <summary>
    /// Определяет, является ли первый элемент однозначным целым числом, большим второй однозначное целое число.
    /// </summary>
    /// <param name="lhs">Первый однозначное целое число, сравниваемый операндом.</param>
    /// <param name="rhs">Второй однозначное целое число, сравниваемый операндом.</param>
    /// <returns>true, если значение параметра <paramref name="lhs"/> больше значения параметра <paramref name="rhs"/>; в противном случае — false.</returns>
    public static bool operator >(Int lhs, Int rhs)
    {
      return lhs.CompareTo(rhs) > 0;
    }
    /// <summary>
    /// Определяет, является ли первый элемент однозначным целым числом, большим или равным второй однозначное целое число.
    /// </summary>
    /// <param name="lhs">Первый однозначное целое число, сравниваемый операндом.</param>
    /// <param name="rhs">Второй однозначное целое число, сравниваемый операндом.</param>
    /// <returns>true, если значение параметра <paramref name="lhs"/> больше или равно до значения параметра <paramref name="rhs"/>; в противном случае — false.</returns>
    public static bool operator >=(Int lhs, Int rhs)
    {
      return lhs.CompareTo(rhs) >= 0;
    }

    /// <summary>
    /// Определяет, является ли первый элемент однозначное целое число равным второй однозначное целое число.
    /// </summary>
    /// <param name="lhs">Первый однозначное целое число, сравниваемый операндом.</param>
    /// <param name="rhs">Второй однозначное целое число, сравниваемый операндом.</param>
    /// <returns>true, если значение параметра <paramref name="lhs"/> равно значению параметра <paramref name="rhs"/>; в противном случае — false.</returns>
    public static bool operator ==(Int lhs, Int rhs)
    {
      if ((object)lhs == (object)rhs)
        return true;
      if ((object)lhs == null || (object)rhs == null)
        return false;
      return lhs.CompareTo(rhs) == 0;
    }
    /// <summary>
    /// Определяет, является ли первый элемент однозначное целое число неравным второй однозначное целое число.
    /// </summary>
    /// <param name="lhs">Первый однозначное целое число, сравниваемый операндом.</param>
    /// <param name="rhs">Второй однозначное целое число, сравниваемый операндом.</param>
    /// <returns>true, если значение параметра <paramref name="lhs"/> не равно значению параметра <paramref name="rhs"/>; в противном случае — false.</returns>
    public static bool operator !=(Int lhs, Int rhs)
    {
      return !(lhs == rhs);
    }
    /// <summary>
    /// Определяет, является ли однозначное целое число равным 32-разрядному целому числу со знаком.
    /// </summary>
    /// <param name="n">Однозначное целое число, сравниваемый операндом.</param>
    /// <param name="i">Однозначное целое число, сравниваемый операндом.</param>
    /// <returns>true, если значение параметра <paramref name="n"/> равно значению параметра <paramref name="i"/>; в противном случае — false.</returns>
    public static bool operator ==(Int n, Int32 i)
    {
      return Sign(n) == Sign(i) && Abs(n) == Abs(i);
    }
    /// <summary>
    /// Определяет, является ли 32-разрядное целое число со знаком равным однозначному целому числу.
    /// </summary>
    /// <param name="i">Однозначное целое число, сравниваемый операндом.</param>
    /// <param name="n">Однозначное целое число, сравниваемый операндом.</param>
    /// <returns>true, если значение параметра <paramref name="i"/> равно значению параметра <paramref name="n"/>; в противном случае — false.</returns>
    public static bool operator ==(Int32 i, Int n)
    {
      return n == i;
    }
    /// <summary>
    /// Определяет, является ли целое число неравным 32-разрядному целому числу со знаком.
    /// </summary>
    /// <param name="n">Однозначное целое число, сравниваемый операндом.</param>
    /// <param name="i">Однозначное целое число, сравниваемый операндом.</param>
    /// <returns>true, если значение параметра <paramref name="n"/> не равно значению параметра <paramref name="i"/>; в противном случае — false.</returns>
    public static bool operator !=(Int n, Int32 i)
    {
      return !(n == i);
    }
    /// <summary>
    /// Определяет, является ли 32-разрядное целое число со знаком неравным целому числу.
    /// </summary>
    /// <param name="i">Однозначное целое число, сравниваемый операндом.</param>
    /// <param name="n">Однозначное целое число, сравниваемый операндом.</param>
    /// <returns>true, если значение параметра <paramref name="i"/> не равно значению параметра <paramref name="n"/>; в противном случае — false.</returns>
    public static bool operator !=(Int32 i, Int n)
    {
      return !(n == i);
    }

    /// <summary>
    /// Сравнивает текущий экземпляр с другим объектом типа <see cref="Int"/> и возвращает целое число, которое указывает, находится ли текущий экземпляр в порядке сортировки перед другим объектом, после другого объекта или на одной позиции в порядке сортировки. 
    /// </summary>
    public int CompareTo(Int other)
    {
      Int32 iSignDiff = Sign(this) - Sign(other);
      if (iSignDiff != 0)
        return iSignDiff;
      else
        return Sign(this) * Abs(this).CompareTo(Abs(other));  
    }
    public int CompareTo(Object obj)
    {
      Int other = obj as Int;
      if (other == null)
        throw new ArgumentException();
      return this.CompareTo(other);
    }
    /// <summary>
    /// Указывает, равен ли текущий объект типа <see cref="Int"/> другому объекту того же типа.
    /// </summary>
    /// <param name="other">Объект <see cref="Int"/>, сравниваемый с данным объектом.</param>
    /// <returns>
    /// Значение true, если текущий объект равен параметру other; в противном случае — значение false.
    /// </returns>
    public bool Equals(Int other)
    {
      return CompareTo(other) == 0;
    }

    /// <summary>
    /// Определяет явное преобразование <see cref="Int"/> в <see cref="Int64"/>.
    /// </summary>
    public static explicit operator Int64(Int i)
    {
      UInt64 ulI = (UInt64)Abs(i);
      if (Sign(i) == 1 && ulI > (UInt64)Int64.MaxValue || Sign(i) == -1 && ulI > (UInt64)Int64.MaxValue + 1)
        throw new OverflowException();
      else if (Sign(i) == -1 && ulI == (UInt64)Int64.MaxValue + 1)
        return Int64.MinValue;
      else
        return Sign(i) * (Int64)ulI;
    }
    /// <summary>
    /// Определяет неявное преобразование <see cref="Int64"/> в <see cref="Int"/>.
    /// </summary>
    public static implicit operator Int(Int64 l)
    {
      return new Int(l);
    }
    
    private Int32 m_iSign; // -1 - minus, 1 - plus
    private Nat m_n;
  }
}
