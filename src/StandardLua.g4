grammar StandardLua;

chunk: block EOF;

block: stat* retstat?;

stat
    : ';'
    | varlist '=' explist
    | functioncall
    | label
    | 'break'
    | 'goto' NAME
    | 'do' block 'end'
    | 'while' exp 'do' block 'end'
    | 'repeat' block 'until' exp
    | 'if' exp 'then' block ('elseif' exp 'then' block)* ('else' block)? 'end'
    | 'for' NAME '=' exp ',' exp (',' exp)? 'do' block 'end'
    | 'for' namelist 'in' explist 'do' block 'end'
    | 'function' funcname funcbody
    | 'local' 'function' NAME funcbody
    | 'local' namelist ('=' explist)?
    ;

retstat: 'return' explist? ';'?;

label: '::' NAME '::';

funcname: NAME ('.' NAME)* (':' NAME)?;

varlist: var (',' var)*;

namelist: NAME (',' NAME)*;

explist: exp (',' exp)*;

exp
    : 'nil' | 'false' | 'true' | number | string | '...'
    | functiondef | prefixexp | tableconstructor
    | <assoc=right> exp operatorPower exp
    | operatorUnary exp
    | exp operatorMulDivMod exp
    | exp operatorAddSub exp
    | <assoc=right> exp operatorStrcat exp
    | exp operatorBitwise exp
    | exp operatorComparison exp
    | exp operatorAnd exp
    | exp operatorOr exp
    ;

prefixexp: varOrExp nameAndArgs*;

functioncall: varOrExp nameAndArgs+;

varOrExp: var | '(' exp ')';

var: (NAME | '(' exp ')' varSuffix) varSuffix*;

varSuffix: nameAndArgs* ('[' exp ']' | '.' NAME);

nameAndArgs: (':' NAME)? args;

args: '(' explist? ')' | tableconstructor | string;

functiondef: 'function' funcbody;

funcbody: '(' parlist? ')' block 'end';

parlist: namelist (',' '...')? | '...';

tableconstructor: '{' fieldlist? '}';

fieldlist: field (fieldsep field)* fieldsep?;

field: '[' exp ']' '=' exp | NAME '=' exp | exp;

fieldsep: ',' | ';';

operatorOr: 'or';

operatorAnd: 'and';

operatorComparison: '<' | '>' | '<=' | '>=' | '~=' | '==';

operatorStrcat: '..';

operatorAddSub: '+' | '-';

operatorMulDivMod: '*' | '/' | '//' | '%';

operatorBitwise: '|' | '~' | '&' | '<<' | '>>';

operatorUnary: 'not' | '#' | '-' | '~';

operatorPower: '^';

number: INT | HEX | FLOAT | HEX_FLOAT;

string: NORMALSTRING | CHARSTRING | LONGSTRING;

NAME: [a-zA-Z_] [a-zA-Z_0-9]*;

NORMALSTRING: '"' (ESCAPE | ~["\\\r\n])* '"';

CHARSTRING: '\'' (ESCAPE | ~['\\\r\n])* '\'';

LONGSTRING: '[' LONGBRACKET ']';

INT: DIGIT+;

HEX: '0' [xX] HEXDIGIT+;

FLOAT: (DIGIT+ '.' DIGIT* | '.' DIGIT+) EXPONENT? | DIGIT+ EXPONENT;

HEX_FLOAT: '0' [xX] (HEXDIGIT+ '.' HEXDIGIT* | '.' HEXDIGIT+) HEXEXPONENT? | '0' [xX] HEXDIGIT+ HEXEXPONENT;

COMMENT: '--[' LONGBRACKET ']' -> skip;

LINE_COMMENT: '--' (~[[\r\n] ~[\r\n]* | '[' '='* (~[=[\r\n] ~[\r\n]*)?)? -> skip;

SHEBANG: '#!' ~[\r\n]* -> skip;

WS: [ \t\r\n\f\u000B]+ -> skip;

fragment LONGBRACKET: '=' LONGBRACKET '=' | '[' .*? ']';

fragment ESCAPE: '\\' ([abfnrtv"'\\] | '\r'? '\n' | 'z' [ \t\r\n\f\u000B]* | DIGIT DIGIT? DIGIT? | 'x' HEXDIGIT HEXDIGIT | 'u{' HEXDIGIT+ '}');

fragment EXPONENT: [eE] [+-]? DIGIT+;

fragment HEXEXPONENT: [pP] [+-]? DIGIT+;

fragment DIGIT: [0-9];

fragment HEXDIGIT: [0-9a-fA-F];
