/// <summary>
/// Holds static string constants that name function kinds, grouped by the comments into arithmetic,
/// areas, generators and doors, equations, sequences, solids and teleporters, slopes, limits,
/// stairs and integrals. Every field holds a string identical to its own name, so a kind read as
/// text can be compared directly with these fields. The fields are static but neither const nor
/// readonly, so an assignment anywhere would change the value for all users.
/// </summary>
public struct FunctionType {
    public static string empty = "empty";
    public static string item = "item";
    public static string sum = "sum";
    public static string difference = "difference";
    public static string product = "product";
    public static string product25 = "product25";
	public static string product125 = "product125";
	public static string quotint = "quotint";
	public static string missing8 = "missing8";
	public static string fractionSum = "fractionSum";// 分数求和
    public static string decimalSum = "decimalSum";  // 小数求和
    public static string decimalProduct = "decimalProduct"; // 小数积
    public static string decimalSquare = "decimalSquare";  //小数平方
    public static string percentage = "percentage"; // 求百分比
    public static string magicSquare = "magicSquare"; // 幻方
    public static string magicSquare4 = "magicSquare4"; // 增阶幻方
    public static string expression = "expression";
    public static string expression24 = "expression24";
	public static string linear = "linear";
	public static string absoluteValue = "absoluteValue";
	public static string quadratic = "quadratic";// 一元二次方程
	public static string cubic = "cubic"; // 一元三次方程
	public static string reciprocal = "reciprocal";  //倒数概念
	public static string ustc = "ustc";  
    // 面积类 ******//
    //一般图形////
    public static string square = "square";         // 正方形
    public static string rectangle = "rectangle";     //长方形
    public static string parallelogram = "parallelogram";   // 平行边形
    public static string triangle = "triangle";       // 三角形
    public static string rhombus = "rhombus";        // 菱形
    public static string trapezoid = "trapezoid";       //梯形 
    public static string circle = "circle";        //圆形 
    public static string ellipse = "ellipse";       //椭圆形

  //  组合图形//
    public static string compoundA = "compoundA";
    public static string compoundB = "compoundB";
    public static string compoundC = "compoundC";
    public static string compoundD = "compoundD";

    // 生成器 和门***//
    // 生成器
    public static string squareGenerator = "squareGenerator";    // 正方形生成器
    public static string triangleGenerator = "triangleGenerator";  // 三角形生成器
    public static string rectangleGenerator = "rectangleGenerator";    // 长方形生成器
    public static string trapezoidGenerator = "trapezoidGenerator";    // 梯形生成器
    public static string circleGenerator = "circleGenerator";      // 圆形生成器
    public static string ellipseGenerator = "ellipseGenerator";     //椭圆形生成器

    // 门 ***//
    public static string squareDoor = "squareDoor";    // 正方形门
    public static string triangleDoor = "triangleDoor";  // 三角形门
    public static string rectangleDoor = "rectangleDoor";    // 长方形门
    public static string trapezoidDoor = "trapezoidDoor";    // 梯形门
    public static string circleDoor = "circleDoor";      // 圆形门
    public static string ellipseDoor = "ellipseDoor";     //椭圆形门
    // ＊＊＊＊＊ 其他 ＊＊＊＊//
    public static string gougu = "gougu";        //勾股关系
    public static string ellipseEquation = "ellipseEquation";  //椭圆方程
    public static string pi = "pi";         // 圆周率
    public static string oneOneEquation = "oneOneEquation";       // y=k
    public static string oneTwoEquation = "oneTwoEquation";       // y=x+b 1
    public static string oneThreeEquation = "oneThreeEquation";     // y=kx+b 2
    public static string oneThreeEquationB = "oneThreeEquationB";    // y=kx+b 3
    public static string oneFourEquation = "oneFourEquation";      // y=-x+b 1
    public static string oneFourEquationB = "oneFourEquationB";     // y=-x+b 2

    public static string twoOneEquation = "twoOneEquation";      // 勾股数 c=根号a平方加b平方

    public static string twoTwoEquation = "twoTwoEquation";      //y=kx^2+c添加切线
    public static string twoTwoEquationB = "twoTwoEquationB";     //y=kx^2切线1
    public static string twoTwoEquationC = "twoTwoEquationC";     //y=kx^2切线2

    public static string threeOneEquation = "threeOneEquation";    //y=ax^2+bx+c
    // 数列
    public static string arithmeticProgression = "arithmeticProgression";        // 等差
    public static string arithmeticProgressionB = "arithmeticProgressionB";       // 等差  交替等差
    public static string geometricProgression = "geometricProgression";         // 等比
    public static string geometricProgressionB = "geometricProgressionB";        // 等比  交替等比
    public static string arithmeticGeometricProgression = "arithmeticGeometricProgression";       // 等差等比
    public static string squareProgression = "squareProgression";              // 平方数列
    public static string cubicProgression = "cubicProgression";               // 立方数列
    public static string order2ArithmeticProgression = "order2ArithmeticProgression";  // 二阶等差（奇数数列）
    public static string fibonacci = "fibonacci";                  // 斐波那契数列
    public static string polynomialProgression = "polynomialProgression";          // 多项式数列  x^2+kx+b
    public static string yanghui = "yanghui";            // 杨辉三角
    //***///立体几何///***//
    // 正方体
    public static string cube = "cube";                   // 正方体
    public static string cubeTeleporter = "cubeTeleporter";        //正方体传送
    // 正三棱锥
    public static string pyramid = "pyramid";                // 正三棱锥
    public static string pyramidTeleporter = "pyramidTeleporter";    // 正三棱锥传送
    // 长方体体
    public static string cuboid = "cuboid";                // 长方体
    public static string cuboidTeleporter = "cuboidTeleporter";      // 长方体传送
    // 圆柱体
    public static string cylinder = "cylinder";                // 圆柱体
    public static string cylinderTeleporter = "cylinderTeleporter";     // 圆柱体传送
    // 圆锥体
    public static string cone = "cone";                   // 圆锥体
    public static string coneTeleporter = "coneTeleporter";        // 圆锥体传送
    // 球体
    public static string sphere = "sphere";            // 球体
    public static string sphereTeleporter = "sphereTeleporter";      //球体传送

    public static string zugengA = "zugengA";
    public static string zugengB = "zugengB";
    public static string zugengC = "zugengC";
    public static string zugengD = "zugengD";
    public static string zugengE = "zugengE";
    public static string zugengF = "zugengF";
    public static string zugengG = "zugengG";
    public static string zugengH = "zugengH";
    public static string zugengI = "zugengI";
    public static string zugengJ = "zugengJ";
    public static string zugengK = "zugengK";

    //***///函数///***//

    //三角函数
    public static string tan = "tan";

    // 一次函数
    public static string linearDeltaX = "linearDeltaX";        // 水平差
    public static string linearDeltaY = "linearDeltaY";        // 垂直差
    public static string linearDeltaXY = "linearDeltaXY";      // 垂直水平差
    public static string linearSlope = "linearSlope";        // 斜率
    public static string segmentalSlope = "segmentalSlope";    // 分段斜率
    public static string arcSlope = "arcSlope";          // 弧度斜率
    public static string limitA = "limitA";            // 极限 1/n
    public static string limitB = "limitB";            // 极限 n/(n+1)
    public static string limitC = "limitC";            // 极限 (n+2)/n^2
    public static string limitD = "limitD";            // 极限 (2n^2+3n+1)/(n^2+5n+1)
    public static string limitE = "limitE";            // 极限 (n+2+(-1)^n)/n
    public static string limitF = "limitF";            // 极限 1/n^2
    public static string quadraticSlope = "quadraticSlope";    // 二次函数斜率
    public static string cubicSlope = "cubicSlope";        // 三次函数斜率
    public static string linearSlopeB = "linearSlopeB";      // 一次函数斜率 2
    public static string cubicSlopeB = "cubicSlopeB";       // 三次函数斜率 2
    public static string constantSlope = "constantSlope";     // 常函数斜率
    public static string derivedQuadraticLock = "derivedQuadraticLock";  // 二次函数导数动态展示
    public static string derivedQuadraticLockB = "derivedQuadraticLockB"; // 二次函数导数动态展示
    public static string derivedQuadratic = "derivedQuadratic";        // 二次函数导数
    public static string derivedCubicLock = "derivedCubicLock";      // 三次函数导数动态展示
    public static string derivedCubic = "derivedCubic";           // 三次函数导数
    public static string integrationLinear = "integrationLinear";      // 一次函数积分
    public static string integrationLinearDoor = "integrationLinearDoor"; // 一次函数积分空洞
    public static string stair = "stair";            // 阶梯函数
    public static string stairLimit = "stairLimit";         // 阶梯函数上下极限
    public static string stairTriangle = "stairTriangle";      // 阶梯函数转化为三角形
    public static string stairB = "stairB";                // 阶梯函数2
    public static string stairC = "stairC";                // 阶梯函数3
    public static string stairD = "stairD";                // 阶梯函数4
    public static string stairE = "stairE";                // 阶梯函数5
    public static string stairF = "stairF";                // 阶梯函数6
    public static string stairG = "stairG";                // 阶梯函数7
    public static string squareSum = "squareSum";             // 平方和
    public static string squareSumB = "squareSumB";            // 平方和2
    public static string squareSumC = "squareSumC";            // 平方和3
    public static string squareSumD = "squareSumD";            // 平方和4
    public static string squareSumE = "squareSumE";            // 平方和5
    public static string quadraticStair = "quadraticStair";              // 二次曲线函数阶梯
    public static string quadraticStairB = "quadraticStairB";         // 二次曲线函数阶梯2
    public static string quadraticStairC = "quadraticStairC";
    public static string quadraticStairD = "quadraticStairD";
    public static string original = "original";    
    public static string originalB = "originalB";
    public static string originalC = "originalC";
    public static string integrationArea = "integrationArea";
    public static string integrationAreaB = "integrationAreaB";
    public static string integrationAreaC = "integrationAreaC";
    public static string integrationQuadratic = "integrationQuadratic";      // 二次函数积分
    public static string integrationQuadraticDoor = "integrationQuadraticDoor"; // 二次函数积分空洞
    public static string binarySum = "binarySum";             // 二进制求和
    public static string diceOne = "diceOne";
    public static string transform = "transform";
    public static string code = "code";
}
